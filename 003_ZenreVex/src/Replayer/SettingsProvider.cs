namespace ZenreVex.Settings
{
    /// <summary>
    /// The program's settings kept between runs (ProgramSettings.cg beside the configs), loaded on first use.
    /// </summary>
    public static class SettingsProvider
    {
        private static ProgramSettings settings;

        public static ProgramSettings Settings => settings ?? (settings = new ProgramSettings().Load());
    }
}
