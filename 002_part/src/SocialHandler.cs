/*
 * A MonoBehaviour whose constructor and Main have empty bodies, so it adds no behaviour.
 */
using UnityEngine;

public class SocialHandler : MonoBehaviour {

    public SocialHandler() { }

    public virtual void Main()
    {
    }
}
