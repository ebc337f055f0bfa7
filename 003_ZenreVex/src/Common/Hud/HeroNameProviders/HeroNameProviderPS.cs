/*
 * Reads the logged-in player's name from PokerStars window titles and returns it trimmed, or null
 * if none is found. It checks the lobby dialog's title once first. If that fails, it polls the
 * titles of every PokerStars window every 100 ms until the TimeoutToFindHeronameMs budget is used
 * up. The lobby check matches "Logged in as " and the polling loop matches "Logged In as ", and
 * both are case-sensitive.
 */
using System;
using System.Linq;
using Common;
using System.Runtime.CompilerServices;
using System.Threading;

namespace ZenreVex.Hud
{
    public class HeroNameProviderPS : IHeronameProvider
    {
        /// <summary>
        /// The number of polling rounds is this value divided by 100 using integer division, so
        /// 3000 gives 30 rounds. Any value under 100 gives zero rounds, leaving only the lobby
        /// check.
        /// </summary>
        public static int TimeoutToFindHeronameMs = 3000;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetHeroname()
        {
            string heroname = GetHeronameFromLobbyTitle();
            if (!string.IsNullOrWhiteSpace(heroname))
                return heroname;

            int timeStep = 100;
            for (int iteration = 0; iteration < TimeoutToFindHeronameMs / timeStep; iteration++)
            {
                foreach (var hwnd in WinApiHelper.GetWindowsByProcess("PokerStars"))
                {
                    var title = WinApiHelper.GetWindowTitle(hwnd);

                    if (!title.Contains("Logged In as "))
                        continue;

                    heroname = title.FromFirstToEnd("Logged In as ").Trim();

                    // Only the first window carrying the marker is used. If its trimmed name is
                    // blank, the round still fails and the loop sleeps and retries.
                    break;
                }

                if(!string.IsNullOrWhiteSpace(heroname))
                    return heroname;

                Thread.Sleep(timeStep);
            }

            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetHeronameFromLobbyTitle()
        {
            var title = WinApiHelper.GetWindowTitle(WinApiHelper.FindTable(x => x.Contains("PokerStars Lobby"), "#32770"));
            if (title.Contains("Logged in as "))
                return title.FromFirstToEnd("Logged in as ").Trim();

            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public HeroNameProviderPS()
        {
        }
    }
}
