namespace ZenreVex.Common
{
    public interface ILoadedObserver
    {
        void OnLoaded();
    }
}
