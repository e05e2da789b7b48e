/// <summary>
/// Runs the backend's callbacks on the main thread through its dispatch queue.
/// </summary>
public class ThreadManager
{
	public static void Init()
	{
		throw new System.NotImplementedException("online");
	}
}
