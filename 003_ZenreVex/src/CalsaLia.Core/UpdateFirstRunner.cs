/*
 * Runs a handler's one-time startup work for its version, skipped when ConfigUpdates already
 * records that version as run.
 */
using ZenreVex.Common;
using System;
using System.Runtime.CompilerServices;

namespace ZenreVex
{
	public class UpdateFirstRunner
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void Run(IUpdateStartupHandler updateStartupHandler)
		{
			if (!ConfigUpdates.I.IsRunned(updateStartupHandler.Version))
			{
				LogSessions.Main.EnterMethod(string.Format("On {0} first startup", updateStartupHandler.Version));
				updateStartupHandler.OnUpdatedFirstRun();
				// The version is recorded only after the handler returns, so if the handler throws
				// it stays unrecorded.
				ConfigUpdates.I.OnRunned(updateStartupHandler.Version);
				LogSessions.Main.LeaveMethod(string.Format("On {0} first startup", updateStartupHandler.Version));
			}
		}
	}
}
