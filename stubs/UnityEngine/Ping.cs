// Stand-in for UnityEngine.Ping (the engine is not part of this project): sends one echo request
// to the address through .NET's Ping; isDone turns true when a reply comes back, and stays false
// when none does, as in the engine.
using System.Net.NetworkInformation;
using System.Threading.Tasks;

namespace UnityEngine
{
	public sealed class Ping
	{
		readonly Task<PingReply> reply;

		public Ping(string address)
		{
			System.Net.NetworkInformation.Ping sender = new System.Net.NetworkInformation.Ping();
			reply = sender.SendPingAsync(address, 4000);
			reply.ContinueWith(t => sender.Dispose());
		}

		public bool isDone
		{
			get { return reply.Status == TaskStatus.RanToCompletion && reply.Result.Status == IPStatus.Success; }
		}
	}
}
