using System;
using System.Windows;

namespace ZenreVex
{
	/// <summary>
	/// The program's start: creates the application and runs it.
	/// </summary>
	public class App : Application
	{
		[STAThread]
		public static void Main()
		{
			var app = new App { ShutdownMode = ShutdownMode.OnExplicitShutdown };
			app.Run();
		}
	}
}
