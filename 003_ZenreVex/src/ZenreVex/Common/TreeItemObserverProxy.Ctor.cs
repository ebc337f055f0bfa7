namespace ZenreVex.Common
{
    public partial class TreeItemObserverProxy
    {
        public TreeItemObserverProxy(params ITreeObserver[] observers)
        {
            _observers = observers;
        }
    }
}
