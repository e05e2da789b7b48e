/*
 * Static helpers that format a time in seconds, sign an angle in the XZ plane and control the
 * screen sleep timeout.
 */
using System;
using UnityEngine;

[Serializable]
public class UtilsHandler : MonoBehaviour
{
    public static string ReturnTimeFloatAsFormattedString(float timeAsFloat)
    {
        // For 75.456 seconds: hundredths floor(7545.6)%100=45, seconds 75%60=15, minutes 1, giving
        // " 1:15.45"; minutes under ten get a leading space, seconds and hundredths a leading
        // zero.
        int tmpTimer = Mathf.FloorToInt(timeAsFloat * 100f) % 100,
            tmpSecondTimer = Mathf.FloorToInt(timeAsFloat) % 60,
            tmpMinuteTimer = (int) (timeAsFloat / 60f);
        return (tmpMinuteTimer >= 10 ? tmpMinuteTimer.ToString() : " " + tmpMinuteTimer) + ":"
            + (tmpSecondTimer >= 10 ? tmpSecondTimer.ToString() : "0" + tmpSecondTimer) + "."
            + (tmpTimer >= 10 ? tmpTimer.ToString() : "0" + tmpTimer);
    }

    public static float GetSignedXZAngle(Vector3 vec0, Vector3 vec1)
    {
        float tmpAngle = Vector3.Angle(vec0, vec1);
        // Vector3.Angle is unsigned, from 0 to 180; a positive y on the cross product makes the
        // result negative.
        if (Vector3.Cross(vec0, vec1).y > 0)
        {
            tmpAngle = -tmpAngle;
        }
        return tmpAngle;
    }

    public static void ToggleScreenTimeOut(bool prevent)
    {
        SetScreenTimeOut(prevent, 120);
    }

    public static void SetScreenTimeOut(bool prevent, int delay)
    {
        if (prevent)
        {
            // -1 is Unity's SleepTimeout.NeverSleep; otherwise delay is in seconds, and
            // ToggleScreenTimeOut passes 120.
            Screen.sleepTimeout = -1;
            return;
        }

        Screen.sleepTimeout = delay;
    }

    public virtual void Main()
    {
    }
}
