// The replay screen of the Init scene, which the unwritten scene holds: UI-Master/RangeUI-Replay with its frame (ReplayUIFrame) and the frame's labels.
// The labels are RPL_Username (the challenger's name), RPL_Timer (the replay's time), RPL_Dot and
// RPL_Type; the screen starts off, as the menu's screens do.
using UnityEngine;

public static class Challenges
{
	public static void Supply()
	{
		GameObject replay = GameObject.Find("UI-Master/RangeUI-Replay");
		replay.SetActive(false);
		ReplayUIFrame frame = replay.AddComponent<ReplayUIFrame>();
		frame.usernameLabel = replay.transform.Find("RPL_Username").GetComponent<SpriteText>();
		frame.timerLabel = replay.transform.Find("RPL_Timer").GetComponent<SpriteText>();
		frame.fDotLabel = replay.transform.Find("RPL_Dot").GetComponent<SpriteText>();
		frame.typeLabel = replay.transform.Find("RPL_Type").GetComponent<SpriteText>();
	}
}
