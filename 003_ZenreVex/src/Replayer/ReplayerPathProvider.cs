/*
 * Holds the path fragments for replayer themes, which callers join by plain string concatenation
 * as ThemesDir, then a profile's RootDir, then a relative part; that is why the relative parts
 * begin with a backslash.
 */
using ZenreVex.Config;

namespace ZenreVex.Replayer
{
    public class ReplayerPathProvider
    {
#region Static fields

        public static string ThemesDir = Directories.Config + @"\Replayer\Themes";

        public static string BackgroundRelativePath = @"\Background.png";

        public static string TableRelativePath = @"\Table.png";

        public static string TableForegroundRelativePath = @"\TableForeground.png";

        public static string PlayerSeatRelativePath = @"\Seat.png";

        public static string BorderRelativePath = @"\border.png";

        public static string ChipsRelativeDir = @"\chips";

        public static string ReplayerProfileRelativePath = @"\ReplayerProfile.cg";

        /// <summary>
        /// The chips directory fragment has no trailing backslash, so this name is appended after
        /// an added backslash.
        /// </summary>
        public static string ChipFileName = "d.png";

#endregion
    }
}
