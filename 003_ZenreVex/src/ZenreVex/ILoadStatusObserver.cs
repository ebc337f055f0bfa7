namespace ZenreVex
{
    public interface ILoadStatusObserver : ClientServerCommon.IConnectionObserver
    {
        void OnStatusChanged(string newStatus);
        void OnStartupDialogOpened();
        void OnStartupDialogClosed(bool success);
    }
}
