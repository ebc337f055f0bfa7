using System.Windows;
using System.Windows.Input;

namespace Common.Infrastracture
{
	// One face for a UIElement or a ContentElement, which share these members but no common base.
	public class UIContentElementAdapter
	{
		private readonly UIElement uiElement;
		private readonly ContentElement contentElement;

		public UIContentElementAdapter(UIElement element)
		{
			uiElement = element;
		}

		public UIContentElementAdapter(ContentElement element)
		{
			contentElement = element;
		}

		public DependencyObject Element
		{
			get { return (DependencyObject) uiElement ?? contentElement; }
		}

		public void AddPreviewMouseDown(MouseButtonEventHandler handler)
		{
			if (uiElement != null)
				uiElement.PreviewMouseDown += handler;
			else
				contentElement.PreviewMouseDown += handler;
		}

		public void RemovePreviewMouseDown(MouseButtonEventHandler handler)
		{
			if (uiElement != null)
				uiElement.PreviewMouseDown -= handler;
			else
				contentElement.PreviewMouseDown -= handler;
		}

		public void RaiseEvent(RoutedEventArgs e)
		{
			if (uiElement != null)
				uiElement.RaiseEvent(e);
			else
				contentElement.RaiseEvent(e);
		}
	}
}
