namespace Common
{
	// A view model told when its view has loaded.
	public interface ILoadedObserver
	{
		void OnLoaded();
	}
}
