using System.Threading.Tasks;

namespace ZenreVex.Database
{
	public partial class PlayersRepository
	{
		/// <summary>The players are not loaded yet (Load has not finished).</summary>
		public bool IsLoading => !IsLoaded;

		/// <summary>Waits on a worker thread until the players are loaded.</summary>
		public Task WaitUntilLoadedAsync()
		{
			return Task.Run(WaitUntilLoaded);
		}
	}
}
