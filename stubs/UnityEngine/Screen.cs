// Stand-in for UnityEngine.Screen and SystemInfo (the engine is not part of this project): the
// screen size the host sets, and this machine's identity.
using System;

namespace UnityEngine
{
	public static class Screen
	{
		public static int width = 1136;
		public static int height = 640;
		public static int sleepTimeout;
	}

	public static class SystemInfo
	{
		public static string deviceUniqueIdentifier
		{
			get { return Convert.ToHexString(System.Security.Cryptography.SHA1.HashData(System.Text.Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName))).ToLowerInvariant(); }
		}
	}
}
