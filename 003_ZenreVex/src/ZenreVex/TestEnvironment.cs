using Common;

namespace ZenreVex
{
	/// <summary>Tells the windows and view models whether the program runs under a unit test runner (then they open no dialogs).</summary>
	public static class TestEnvironment
	{
		public static bool IsInUnittest => EnvironmentHelper.IsUnitTestMode;
	}
}
