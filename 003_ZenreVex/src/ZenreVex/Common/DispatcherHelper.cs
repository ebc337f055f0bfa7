/*
 * Routes work to the dispatcher of the running WPF Application, which is held in a public static
 * field read from Application.Current when the type is initialized. When no application exists at
 * that moment, the methods return null or false.
 */
using System.Windows;
using System.Windows.Threading;
using System.Threading;
using System;
using System.Runtime.CompilerServices;

using Common;

namespace ZenreVex.Common
{
	public class DispatcherHelper
	{
		public static Dispatcher Dispatcher = System.Windows.Application.Current?.Dispatcher;

		/// <summary>
		/// Dispatcher
		/// </summary>
		/// <param name="action"></param>
		/// <param name="priority"></param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static DispatcherOperation? Invoke(Action action, DispatcherPriority priority = DispatcherPriority.Normal)
		{
			return Dispatcher?.BeginInvoke(priority, action);
		}
		/// <summary>
		/// If NotSTA than Dispatcher
		/// </summary>
		/// <param name="action"></param>
		/// <param name="priority">The priority for the action</param>
		[MethodImpl( MethodImplOptions.NoInlining )]
		public static DispatcherOperation? InvokeIfNotSTA(Action action, DispatcherPriority priority = DispatcherPriority.Normal)
		{
			// On the dispatcher thread the action runs at once and null is returned, so a returned
			// operation means the work was queued.
			if (Dispatcher?.Thread == Thread.CurrentThread)
			{
				action();
				return null;
			}
			if (Dispatcher == null) {
				return null;
			}
			return Dispatcher.BeginInvoke(priority, action);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool IsMainThread()
		{
			return Dispatcher?.Thread == Thread.CurrentThread;
		}
	}
}
