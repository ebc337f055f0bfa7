/*
 * Keeps one frozen brush per room, created on the first request for that room and handed back on
 * every later call, so each room maps to a single shared Brush instance.
 */
using System.Collections.Generic;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using ZenreVex.Config;
using ZenreVex.Hud;
using ZenreVex.Poker;

namespace ZenreVex.Replayer
{
    public class ReplayerBackgroundCache
    {
#region Instance fields

        public Dictionary<Rooms, Brush> Backgrounds = new Dictionary<Rooms, Brush>();

#endregion

#region Methods

        public Brush GetBackground(Rooms room)
        {
            Brush background;
            if (Backgrounds.TryGetValue(room, out background))
            {
                return background;
            }

            background = new ImageBrush(new BitmapImage());
            // Freezing makes the brush unmodifiable before it is stored and returned.
            background.Freeze();
            Backgrounds.Add(room, background);
            return background;
        }

#endregion
    }
}
