/*
 * Makes this object follow a target transform for a limited number of seconds. Init resets the
 * timer and starts the Track coroutine, which each frame places the object half a unit along z
 * from the target until trackFor elapses, the target is destroyed, or shouldTrack is cleared.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class TrackForSeconds : MonoBehaviour
{
    public bool shouldTrack;
    public Transform tracker;
    public float trackerTime;
    public float trackFor;

    public TrackForSeconds()
    {
        trackFor = 2.99f;
    }

    public virtual void Init(Transform trackObject)
    {
        Init(trackObject, trackFor);
    }

    public virtual void Init(Transform trackObject, float trackObjectFor)
    {
        shouldTrack = true;
        tracker = trackObject;
        trackerTime = 0.0f;
        trackFor = trackObjectFor;
        StartCoroutine(Track());
    }

    public virtual IEnumerator Track()
    {
        // The Unity object truth test ends the loop once the target object has been destroyed.
        while (tracker && shouldTrack)
        {
            if (trackerTime < trackFor)
            {
                trackerTime += Time.deltaTime;
                transform.position = (tracker.position + new Vector3(0, 0, 0.5f));
            }
            else
            {
                shouldTrack = false;
            }

            yield return null;
        }

        yield break;
    }
}
