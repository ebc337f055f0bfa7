namespace Common
{
	// A view model told when the window that shows it is closing.
	public interface IParentWindowClosingObserver
	{
		void OnParentWindowClosing();
	}
}
