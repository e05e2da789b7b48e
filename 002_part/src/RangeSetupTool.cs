/*
 * A MonoBehaviour whose constructor and Main have empty bodies, so it adds no behaviour.
 */
using UnityEngine;

public class RangeSetupTool : MonoBehaviour {
    public RangeSetupTool()
    {
    }
    public virtual void Main()
    {
    }
}
