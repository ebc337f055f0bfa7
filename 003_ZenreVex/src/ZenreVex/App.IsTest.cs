using Common;

namespace ZenreVex
{
	public partial class App
	{
		/// <summary>True when the program's classes run under a unit test runner rather than from the program's start.</summary>
		public static bool IsTest => EnvironmentHelper.IsUnitTestMode;
	}
}
