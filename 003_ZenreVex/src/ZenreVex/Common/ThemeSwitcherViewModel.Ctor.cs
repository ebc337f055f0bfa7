using System.Collections.Generic;

namespace ZenreVex.Common
{
    public partial class ThemeSwitcherViewModel
    {
        /// <summary>
        /// The material palette's colours that ThemeSwitchHelper writes into the app's resources: the 400 shades for
        /// Primary400 and the A400 shades for Accent400; selected as the app's resources start (grey, blue A400, light).
        /// </summary>
        public ThemeSwitcherViewModel()
        {
            availablePrimaryColors = new List<string>
            {
                "#FFEF5350", "#FFEC407A", "#FFAB47BC", "#FF7E57C2", "#FF5C6BC0", "#FF42A5F5", "#FF29B6F6", "#FF26C6DA",
                "#FF26A69A", "#FF66BB6A", "#FF9CCC65", "#FFD4E157", "#FFFFEE58", "#FFFFCA28", "#FFFFA726", "#FFFF7043",
                "#FF8D6E63", "#FFBDBDBD", "#FF78909C"
            };
            availableAccentColors = new List<string>
            {
                "#FFFF1744", "#FFF50057", "#FFD500F9", "#FF651FFF", "#FF3D5AFE", "#FF2979FF", "#FF00B0FF", "#FF00E5FF",
                "#FF1DE9B6", "#FF00E676", "#FF76FF03", "#FFC6FF00", "#FFFFEA00", "#FFFFC400", "#FFFF9100", "#FFFF3D00"
            };
            selectedPrimaryColor = "#FFBDBDBD";
            selectedAccentColor = "#FF2979FF";
            isLight = true;
        }
    }
}
