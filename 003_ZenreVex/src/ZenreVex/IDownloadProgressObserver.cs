namespace ZenreVex
{
    public interface IDownloadProgressObserver
    {
        void OnDownloadStarted();
        void OnDownloadSizeKnown(int bytesToDownloadCount);
        void OnBytesReceived(int bytesCount);
        void OnDownloadCompleted();
    }
}
