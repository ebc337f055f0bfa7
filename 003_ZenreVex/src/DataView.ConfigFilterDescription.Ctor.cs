using ZenreVex.Common;

namespace ZenreVex.DataView
{
    public partial class ConfigFilterDescription
    {
        /// <summary>
        /// A fresh install's look of the filter descriptions (the stat cell's hover popup, the filter and display options
        /// descriptions): every font the program's default one, details indented under their street or action, the
        /// blocks a few pixels apart and the rows of actions and hand details one line of that font high.
        /// </summary>
        public ConfigFilterDescription()
        {
            Indent = "    ";
            LineGap = 4;
            LineHeight = 20;
            Header1 = FontOptions.Default;
            Header2 = FontOptions.Default;
            PlayersActionFont = FontOptions.Default;
            VillainsActionFont = FontOptions.Default;
            StreetFont = FontOptions.Default;
            DetailsFont = FontOptions.Default;
            FootnoteFont = FontOptions.Default;
            FilterNameFont = FontOptions.Default;
            OperatorsFont = FontOptions.Default;
            TitleFont = FontOptions.Default;
            DisplayOptionsFont = FontOptions.Default;
        }
    }
}
