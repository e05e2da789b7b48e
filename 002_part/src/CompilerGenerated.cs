using Boo.Lang;

/// <summary>
/// The callable types the UnityScript compiler made for the scripts: acc wraps a parameterless
/// function, and Call runs it.
/// </summary>
public static class CompilerGenerated
{
#pragma warning disable CS8981
	public sealed class acc : ICallable
	{
#pragma warning restore CS8981
		private readonly System.Action target;

		public acc(System.Action target)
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
