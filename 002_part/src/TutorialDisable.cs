using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Covers the collider of its control during the tutorial, until the tutorial reaches
/// disableBeforeStep; subclasses decide in CheckStatus.
/// </summary>
[Serializable]
public class TutorialDisable : MonoBehaviour
{
    public int disableBeforeStep;

    // Covered while the tutorial is before disableBeforeStep, else free; the cover runs on the
    // menu, so it lifts with its step even while the control is off the screen
    public virtual void CheckStatus()
    {
        if (MenuInterface.selfReference.GetTutorialHandler().tutorialEventIndex < disableBeforeStep)
        {
            MenuInterface.selfReference.StartCoroutine(CoverCollider());
            return;
        }

        EndCover();
    }

    // The control takes no touches (its collider is off) while the tutorial stays on the step it
    // was covered at; the next step frees it
    public virtual IEnumerator CoverCollider()
    {
        TutorialHandler tutorial = MenuInterface.selfReference.GetTutorialHandler();
        int coveredStep = tutorial.tutorialEventIndex;
        collider.enabled = false;
        while (tutorial.tutorialEventIndex == coveredStep)
            yield return null;
        EndCover();
    }

    public virtual void EndCover()
    {
        collider.enabled = true;
    }
}
