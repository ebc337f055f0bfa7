namespace ZenreVex
{
    public interface IUpdateStartupHandler
    {
        string Version { get; }
        void OnUpdatedFirstRun();
    }
}
