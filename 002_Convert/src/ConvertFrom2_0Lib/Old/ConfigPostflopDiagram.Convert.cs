namespace ConvertFrom2_0Lib.Old
{
    public partial class ConfigPostflopDiagram
    {
        /// <summary>
        /// The current postflop diagram settings with the old diagram's font size; the old colours and markers have no
        /// counterpart in the current settings.
        /// </summary>
        public ZenreVex.Config.ConfigPostflopDiagram Convert()
        {
            var config = new ZenreVex.Config.ConfigPostflopDiagram().Load();
            config.HandsCountFontSize = FontSize;
            return config;
        }
    }
}
