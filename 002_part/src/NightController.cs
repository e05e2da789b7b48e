/*
 * Switches the range between normal lighting and a torch-lit night mode, keeping all of its state
 * in static fields shared by every caller. Scene objects register first through AddTorchObj,
 * AddDirLight and AddTorchLight. SetTorchState then flips every registered torch swapper, turns
 * the directional light and the torch light opposite ways, hides or shows objects tagged
 * Exclude_NightMode, and breaks or restores range extras whose misc info is "light". At event
 * start, CheckNightMode decides whether the current ladder event is a night event. Depending on
 * the pack's night mode type, it either arms a delayed trigger or turns the torch on at once.
 */
using System;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class NightController : MonoBehaviour
{
    /// <summary>
    /// Loop counter shared by CheckNightMode and ToggleExcludedObjects. CheckNightMode reaches
    /// ToggleExcludedObjects through SetTorchState, which resets this counter, so it returns
    /// straight after that call and its own loop never resumes with the changed value.
    /// </summary>
    [NonSerialized]
    public static int loopIndex;

    [NonSerialized]
    private static TorchSwapper[] torchSwappers;

    [NonSerialized]
    private static Light currentDirLight;

    [NonSerialized]
    private static Light torchLight;

    /// <summary>
    /// -1 means no pending trigger; when the pack's mode type is 0, CheckNightMode stores a target
    /// count here instead.
    /// </summary>
    [NonSerialized]
    public static int nightModeTrigger = -1;

    [NonSerialized]
    private static AudioClip lightExplodeSound;

    [NonSerialized]
    private static bool torchState;

    [NonSerialized]
    private static bool testTorch;

    public static bool CheckNightMode(int numberOfTargets)
    {
        Ladder ladder = GlobalControl.CURRENTACTIVELADDER;
        for (NightController.loopIndex = 0; NightController.loopIndex < ladder.ladderNightEvents.Length; NightController.loopIndex++)
        {
            if (GlobalControl.CURRENTACTIVEEVENT.eventListIndex == ladder.ladderNightEvents[NightController.loopIndex])
            {
                int modeType = PackHandler.nightModeType[ladder.ladderPack];
                if (modeType == 0)
                {
                    // Integer division: 10 targets gives 2 and 3 targets gives 0.
                    NightController.nightModeTrigger = numberOfTargets / 4;
                }
                else if (modeType == 1)
                {
                    NightController.nightModeTrigger = -1;
                    // Mode type 1 clears any pending trigger and switches night mode on
                    // immediately.
                    NightController.SetTorchState(true);
                }
                // Returns true for any night event, including a mode type that is neither 0 nor 1,
                // which changes nothing.
                return true;
            }
        }
        return false;
    }

    public static void ToggleExcludedObjects(bool state)
    {
        GameObject[] excludedObjects = GameObject.FindGameObjectsWithTag("Exclude_NightMode");
        if (excludedObjects != null)
        {
            for (NightController.loopIndex = 0; NightController.loopIndex < excludedObjects.Length; NightController.loopIndex++)
            {
                // Objects are hidden while night mode is on and shown again when it is off.
                excludedObjects[NightController.loopIndex].SetActive(!state);
            }
        }
    }

    public static void DestroyLights()
    {
        RangeExtrasHandler[] rangeExtrasHandlers = GlobalControl.CURRENTRANGEHANDLER.rangeExtrasHandlers;
        for (int index = 0; index < rangeExtrasHandlers.Length; index++)
        {
            RangeExtrasHandler rangeExtrasHandler = rangeExtrasHandlers[index];
            if (rangeExtrasHandler != null && rangeExtrasHandler.GetMiscInfo() == "light")
            {
                // ForcedHit is used to break each light prop when the torch comes on.
                rangeExtrasHandler.ForcedHit();
            }
        }
    }

    public static void ResetLights()
    {
        RangeExtrasHandler[] rangeExtrasHandlers = GlobalControl.CURRENTRANGEHANDLER.rangeExtrasHandlers;
        for (int index = 0; index < rangeExtrasHandlers.Length; index++)
        {
            RangeExtrasHandler rangeExtrasHandler = rangeExtrasHandlers[index];
            if (rangeExtrasHandler != null && rangeExtrasHandler.GetMiscInfo() == "light")
            {
                rangeExtrasHandler.Reset();
            }
        }
    }

    public static void AddTorchObj(TorchSwapper torchObj)
    {
        if (torchSwappers == null)
        {
            torchSwappers = new TorchSwapper[0];
        }
        // Each call grows the array by one element, and a swapper added twice is kept twice.
        torchSwappers = (TorchSwapper[])RuntimeServices.AddArrays(typeof(TorchSwapper), torchSwappers, new TorchSwapper[1] { torchObj });
    }

    public static void AddDirLight(Light lightSource)
    {
        currentDirLight = lightSource;
    }

    public static void AddTorchLight(Light lightSource)
    {
        torchLight = lightSource;
    }

    public static void LightExplode()
    {
        // Loaded on first use and cached in the static field for later calls.
        if (!lightExplodeSound)
        {
            lightExplodeSound = (AudioClip)Resources.Load("Audio/Lightsout", typeof(AudioClip));
        }
        AudioHandler.PlayUISound(lightExplodeSound);
    }

    public static bool GetTorchState()
    {
        return torchState;
    }

    public static void SetTorchState(bool state)
    {
        testTorch = !testTorch;
        for (int i = 0; i < torchSwappers.Length; i++)
        {
            // Unity's bool test skips entries whose objects have been destroyed.
            if (torchSwappers[i])
            {
                torchSwappers[i].TorchToggle(state);
            }
        }
        if (currentDirLight)
        {
            currentDirLight.enabled = !state;
        }
        ToggleExcludedObjects(state);
        if (torchLight)
        {
            torchLight.enabled = state;
            // Intensity scales with the active weapon's flashlight bonus: a bonus of 0 gives 0.125
            // and a bonus of 1 gives 2.5.
            torchLight.intensity = 0.125f + GlobalControl.FLASHLIGHTACCURACYBONUS[GlobalControl.ACTIVEWEAPON.weaponID] * 2.375f;
            torchLight.range = 49f;
        }
        torchState = state;
        // Turning the torch on breaks the light props; turning it off puts them back.
        if (state)
        {
            DestroyLights();
        }
        else
        {
            ResetLights();
        }
    }

    public virtual void Main()
    {
    }
}
