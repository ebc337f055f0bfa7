namespace Common
{
    /// <summary>Told by GCNotifier when a full garbage collection approaches and when it has completed.</summary>
    public interface IGCNotifierObserver
    {
        void OnFullGCApproach();

        void OnFullGCCompleted();
    }
}
