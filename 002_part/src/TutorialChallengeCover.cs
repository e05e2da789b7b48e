using System;
using UnityEngine;

[Serializable]
public class TutorialChallengeCover : TutorialDisable
{
    /// <summary>
    /// Keeps the cover up while the tutorial is before disableBeforeStep, and while this challenge
    /// has used its three attempts (as the challenge results cover their try again).
    /// </summary>
    public override void CheckStatus()
    {
        if (!base.gameObject.activeInHierarchy)
        {
            return;
        }
        // The attempt count is read from PlayerPrefs under "ChallengeCount_" plus the challenge
        // ID; an unset key reads as 0.
        if ((MenuInterface.selfReference.GetTutorialHandler().tutorialEventIndex < disableBeforeStep)
            || (PlayerPrefs.GetInt(
                    "ChallengeCount_" + MenuInterface.selfReference.currentChallengeID
                ) >= 3))
        {
            StartCoroutine(base.CoverCollider());
            return;
        }

        EndCover();
    }
}
