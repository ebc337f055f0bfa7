using System;
using System.Windows;

namespace ZenreVex.Common
{
	public class DrawnElementEventArgs : RoutedEventArgs
	{
		public DrawnElementEventArgs(RoutedEvent routedEvent, FrameworkElement drawnElementsContainer, object drawnElement)
			: base(routedEvent, drawnElementsContainer)
		{
			DrawnElementsContainer = drawnElementsContainer;
			DrawnElement = drawnElement;
		}

		public FrameworkElement DrawnElementsContainer { get; private set; }

		public object DrawnElement { get; private set; }

		protected override void InvokeEventHandler(Delegate genericHandler, object genericTarget)
		{
			((DrawnElementMouseEvents.DrawnElementRoutedEventHandler) genericHandler)(genericTarget, this);
		}
	}
}
