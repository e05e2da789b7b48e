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

    public virtual void CheckStatus()
    {
        throw new System.NotImplementedException("tutorial");
    }

    public virtual IEnumerator CoverCollider()
    {
        throw new System.NotImplementedException("tutorial");
    }

    public virtual void EndCover()
    {
        throw new System.NotImplementedException("tutorial");
    }
}
