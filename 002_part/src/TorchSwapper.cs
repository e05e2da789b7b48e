/*
 * Takes part in NightController's night lighting: flagged objects hand over their Light, and other
 * objects register themselves so TorchToggle can swap their own shared materials for
 * torchMaterials and back.
 */
using System;
using UnityEngine;

[Serializable]
public class TorchSwapper : MonoBehaviour
{
    private Material[] originalMaterials;

    public Material[] torchMaterials;

    public bool directionLight;

    public bool torchLight;

    public virtual void Start()
    {
        if (directionLight)
        {
            NightController.AddDirLight(base.light);
            return;
        }

        if (torchLight)
        {
            NightController.AddTorchLight(base.light);
            return;
        }

        // Destroy(this) removes only this component, so an object without a renderer is never
        // registered or toggled.
        if (!base.renderer)
        {
            Debug.LogWarning(
                base.gameObject.name + " does not have a renderer attached and is trying to initliase TorchSwapper, abort!"
            );
            UnityEngine.Object.Destroy(this);
            return;
        }

        // The originals are captured before any swap so that TorchToggle(false) can restore them,
        // even when the torch state is already on and the swap below runs at once.
        originalMaterials = base.renderer.sharedMaterials;
        NightController.AddTorchObj(this);
        if (NightController.GetTorchState() && !directionLight && !torchLight)
        {
            TorchToggle(true);
        }
    }

    public virtual void TorchToggle(bool state)
    {
        if (state)
        {
            base.renderer.sharedMaterials = torchMaterials;
            return;
        }

        base.renderer.sharedMaterials = originalMaterials;
    }

    public virtual void Main()
    {
    }
}
