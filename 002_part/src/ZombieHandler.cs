/*
 * Draws an editor cube to mark the zombie's spot and sets the playback speed of its enabled
 * animation clips. ChangeAnimSpeed first gathers the clip names from the Animation component, then
 * looks each one up again. postZombieJump is kept between calls and alternates the speed given to
 * each enabled clip.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class ZombieHandler : MonoBehaviour
{
    public Color editorColour;

    public Vector3 editorSize;

    public Animation currentAnimation;

    public UnityScript.Lang.Array tmpZombieAnimations;

    public bool postZombieJump;

    public float zombieAnimationSpeed;

    public ZombieHandler()
    {
        editorColour = new Color(1f, 0f, 0f, 0.5f);
        editorSize = new Vector3(1f, 1f, 1f);
        tmpZombieAnimations = new UnityScript.Lang.Array();
    }

    public virtual void OnDrawGizmos()
    {
        Gizmos.color = editorColour;
        Gizmos.DrawCube(base.transform.position, editorSize);
    }

    /// <summary>
    /// Each call lists the clip names afresh in tmpZombieAnimations, so each clip is visited once.
    /// </summary>
    public virtual void ChangeAnimSpeed(float animSpeed)
    {
        // The Animation component is looked up on the first call and cached for the later ones.
        if (currentAnimation == null)
        {
            currentAnimation = (Animation) GetComponent(typeof(Animation));
        }

        tmpZombieAnimations = new UnityScript.Lang.Array();
        AnimationState animItem;
        // Enumerating the Animation component yields its AnimationStates; each item is coerced to
        // AnimationState when needed, and only its name is kept.
        IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(currentAnimation);
        while (enumerator.MoveNext())
        {
            object obj = enumerator.Current;
            if (!(obj is AnimationState))
            {
                obj = Boo.Lang.Runtime.RuntimeServices.Coerce(obj, typeof(AnimationState));
            }

            animItem = (AnimationState) obj;
            tmpZombieAnimations.Add(animItem.name);
            UnityRuntimeServices.Update(enumerator, animItem);
        }

        // The names become a string array, and each clip is then fetched through base.animation.
        string[] tmpZombieAnimationNames = tmpZombieAnimations.ToBuiltin(typeof(string)) as string[];
        for (
            int zombieAnimationIterator = 0;
            zombieAnimationIterator < tmpZombieAnimationNames.Length;
            zombieAnimationIterator++
        )
        {
            if (!base.animation[tmpZombieAnimationNames[zombieAnimationIterator]].enabled)
            {
                continue;
            }

            // With the flag false, an enabled clip gets 0.85 and the flag is set; the next enabled
            // clip gets zombieAnimationSpeed and the flag is cleared. With a single enabled clip,
            // successive calls switch it between these two speeds.
            if (!postZombieJump)
            {
                base.animation[tmpZombieAnimationNames[zombieAnimationIterator]].speed = 0.85f;
                postZombieJump = true;
                continue;
            }

            base.animation[tmpZombieAnimationNames[zombieAnimationIterator]].speed = zombieAnimationSpeed;
            postZombieJump = false;
        }
    }

    public virtual void Main()
    {
    }
}
