using System;
using System.Windows;

namespace ZenreVex
{
	/// <summary>
	/// The program's start: creates the application with its resources and runs it; the loading window
	/// (App.LoadingWindow.cs) loads the program and opens the main window. The program ends by ApplicationHelper.ShutDown.
	/// </summary>
	public partial class App : Application
	{
		[STAThread]
		public static void Main()
		{
			var app = new App { ShutdownMode = ShutdownMode.OnExplicitShutdown };
			app.Resources.MergedDictionaries.Add(new AppResources());
			app.Run();
		}

		protected override void OnStartup(StartupEventArgs e)
		{
			base.OnStartup(e);
			DispatcherUnhandledException += OnDispatcherUnhandledException;
			ShowLoadingWindow();
		}

		partial void ShowLoadingWindow();
	}
}
