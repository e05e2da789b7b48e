// Stand-in for UnityEngine.CrashReport (the engine is not part of this project): the reports of
// earlier crashes, of which this stand-in has none.
namespace UnityEngine
{
	public sealed class CrashReport
	{
		public static CrashReport[] reports { get { return new CrashReport[0]; } }
	}
}
