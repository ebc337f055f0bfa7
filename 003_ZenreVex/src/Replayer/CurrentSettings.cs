namespace ZenreVex.Settings
{
    /// <summary>
    /// The values of the program's settings (ProgramSettings, through SettingsProvider) that the rest of the program reads.
    /// </summary>
    public static class CurrentSettings
    {
        public static bool DontLoadPlayerBaseStats => SettingsProvider.Settings.DontLoadPlayerBaseStats;
    }
}
