/*
 * Hands out one hero-name provider per room, built on first request and cached in a static
 * dictionary; PokerStars gets HeroNameProviderPS and every other room a HeroNameProviderByHh for
 * that room.
 */
using ZenreVex.Poker;
using System.Collections.Generic;

namespace ZenreVex.Hud
{
    public class HeronameProviderFactory
    {
        private static readonly Dictionary<Rooms, IHeronameProvider> _cache = new Dictionary<Rooms, IHeronameProvider>();

        public static IHeronameProvider GetHeronameProvider(Rooms room)
        {
            // Lookup and insert share one lock, so two first calls for the same room cannot both
            // add it and make Add throw.
            lock (_cache)
            {
                IHeronameProvider heronameProvider;
                if (_cache.TryGetValue(room, out heronameProvider))
                    return heronameProvider;

                if (room == Rooms.PokerStars)
                    heronameProvider = new HeroNameProviderPS();
                else
                    heronameProvider = new HeroNameProviderByHh(room);

                _cache.Add(room, heronameProvider);

                return heronameProvider;
            }
        }
    }
}
