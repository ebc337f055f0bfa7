// Stand-in for Prism 4's ThreadOption (no registry serves Prism 4): where a subscriber is called.
namespace Microsoft.Practices.Prism.Events
{
    public enum ThreadOption
    {
        /// <summary>On the thread that publishes.</summary>
        PublisherThread,
        /// <summary>Through the UI synchronization context (the publisher's thread where there is none).</summary>
        UIThread,
        /// <summary>On a thread-pool thread.</summary>
        BackgroundThread
    }
}
