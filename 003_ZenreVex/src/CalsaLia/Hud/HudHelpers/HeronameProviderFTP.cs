/*
 * Reads the hero name from the Full Tilt lobby window title and keeps it after the first
 * successful read.
 */
using Common;
using System.Linq;
using System.Management;

namespace ZenreVex.Hud
{
	public class HeronameProviderFTP : IHeronameProvider
	{
		private string _heroname;

		public string GetHeroname()
		{
			// A null result is not kept, so the window is queried again on the next call.
			return _heroname ??= GetHeronameFromLobbyTitle();
		}

		/// <summary>
		/// ft title = "Logged in as SampleHero - Full Tilt Lobby"
		/// </summary>
		public string GetHeronameFromLobbyTitle()
		{
			string windowTitle = WinApiHelper.GetWindowTitle(WinApiHelper.FindTable(x => x.Contains("Full Tilt"), "Qt5QWindowIcon"));

			if (!windowTitle.Contains("Logged in as "))
				return null;

			return windowTitle.FromFirstToEnd("Logged in as ").Trim();
		}
	}
}
