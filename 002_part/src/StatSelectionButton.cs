/*
 * A selectable list button whose text and data live on the bkg button, with SetSelected swapping
 * colours between the plain background and the selected background plus arrow. A delegate, when
 * set, is called with the button itself.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;
using JsonFx.Json;
using JsonFx.Json.Resolvers;
using JsonFx.Json.Serialization;
using JsonFx.Json.Serialization.Resolvers;
using UnityScript.Lang;
using P31RestKit;
[Serializable]
public class StatSelectionButton : MonoBehaviour
{
    public UIButton bkg;

    public UIButton bkgSel;

    public UIButton arrow;

    public SpriteText mainText;

    public Color textColour;

    public Color textColourSelected;

    private bool isSelected;

    private Boo.Lang.ICallable delegateFunction;

    public virtual void SetText ( string newText ) => bkg.Text = newText;
    public virtual void SetSelected ( bool setIsSelected )
    {
        Color bkgColour;
        bkgColour = new Color();
        Color bkgSelColour;
        bkgSelColour = new Color();
        if ( setIsSelected )
        {
            bkgColour = Color.white;
            bkgSelColour = Color.clear;
            mainText.SetColor( textColourSelected );
            isSelected = true;
        }
        else
        {
            bkgSelColour = Color.white;
            bkgColour = Color.clear;
            mainText.SetColor( textColour );
            isSelected = false;
        }
        // The local names are crossed: when selected, bkg turns clear while bkgSel and the arrow
        // turn white.
        bkg.SetColor( bkgSelColour );
        bkgSel.SetColor( bkgColour );
        arrow.SetColor( bkgColour );
    }
    public virtual bool GetSelected () => isSelected;
    public virtual void CallDelegate ()
    {
        // Without a delegate, the call does nothing.
        if ( delegateFunction != null )
            delegateFunction.Call( new object[] { this } );
    }
    public virtual void SetDelegate ( Boo.Lang.ICallable newFunc ) => delegateFunction = newFunc;
    public virtual void SetData ( object newData ) => bkg.Data = newData;
    [Boo.Lang.DuckTyped]
    public virtual object GetData () => bkg.Data;
    public virtual void Init ( string newText, bool newState, Boo.Lang.ICallable newDelegate, object newData )
    {
        SetText( newText );
        SetDelegate( newDelegate );
        SetData( newData );
        SetSelected( newState );
    }
    /// <summary>
    /// Leaves any data set earlier unchanged.
    /// </summary>
    public virtual void Init ( string newText, bool newState, Boo.Lang.ICallable newDelegate )
    {
        SetText( newText );
        SetDelegate( newDelegate );
        SetSelected( newState );
    }
    /// <summary>
    /// Leaves any delegate and data set earlier unchanged.
    /// </summary>
    public virtual void Init ( string newText, bool newState )
    {
        SetText( newText );
        SetSelected( newState );
    }
}
