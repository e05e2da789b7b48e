/*
 * Holds the optional UI elements of one tournament row and passes show/hide, text updates and
 * spawn lookup on to whichever elements are assigned, so a partly wired row still works.
 */
using UnityEngine;

/// <summary>
/// Serializable, so these element references can be set in the Unity inspector when this class is a
/// field of a component.
/// </summary>
[System.Serializable]
public class TournamentPersonHolder
{
    public UIButton bkg = null;
    public UIButton gradient = null;
    public UIButton spawn = null;
    public SpriteText eventText = null;
    public SpriteText nameText = null;
    public SpriteText heatText = null;
    public SpriteText statusText = null;
	
	/// <summary>
	/// Applies one hidden state to all seven elements, skipping any that are unassigned instead of
	/// throwing.
	/// </summary>
	public virtual void Hide(bool isHidden)
    {
        if(bkg)
            bkg.Hide(isHidden);
        if(gradient)
            gradient.Hide(isHidden);
        if(spawn)
            spawn.Hide(isHidden);
        if(eventText)
            eventText.Hide(isHidden);
        if(nameText)
            nameText.Hide(isHidden);
        if(heatText)
            heatText.Hide(isHidden);
        if(statusText)
            statusText.Hide(isHidden);
    }
	
	public virtual void SetEvent(string newText)
    {
        if(eventText)
            eventText.Text = newText;
    }

	public virtual void SetName(string newText)
    {
        if(nameText)
            nameText.Text = newText;
    }

	public virtual void SetHeat(string newText)
    {
        if(heatText)
            heatText.Text = newText;
    }

	public virtual void SetStatus(string newText)
    {
        if(statusText)
            statusText.Text = newText;
    }

    /// <summary>
    /// Fills all four texts in order; each setter skips its own missing label.
    /// </summary>
    public virtual void SetData(string newEvent, string newName, string newHeat, string newStatus)
    {
        SetEvent(newEvent);
        SetName(newName);
        SetHeat(newHeat);
        SetStatus(newStatus);
    }

    /// <summary>
    /// Leaves the status text as it was.
    /// </summary>
    public virtual void SetData(string newEvent, string newName, string newHeat)
    {
        SetEvent(newEvent);
        SetName(newName);
        SetHeat(newHeat);
    }

	/// <summary>
	/// Returns null when no spawn button is assigned, so callers must check before using the
	/// transform.
	/// </summary>
	public virtual Transform GetSpawn()
    {
        return (spawn ? spawn.transform : null);
	}
}
