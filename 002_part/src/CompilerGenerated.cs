using Boo.Lang;

/// <summary>
/// The callable types the UnityScript compiler made for the scripts: ActionCallable wraps a
/// parameterless function, and Call runs it.
/// </summary>
public static class CompilerGenerated
{
	public sealed class ActionCallable : ICallable
	{
		private readonly System.Action target;

		public ActionCallable(System.Action target)
		{
			this.target = target;
		}

		public object Call(object[] args)
		{
			target();
			return null;
		}
	}
}
