using System;
using System.Runtime.CompilerServices;
using ClientServerCommon;

// the program's services, settings and licence state are static, as in the program: the tests run one at a time
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace ZenreVex.Tests.Protocol
{
	internal static class PacketTypeIds
	{
		/// <summary>TypeIdHelper finds a packet's type by scanning every loaded assembly, and calsalia's WPF types
		/// can't be loaded on Linux: the packet ids are resolved once, as the test assembly loads, before any test
		/// loads calsalia.</summary>
		[ModuleInitializer]
		internal static void Resolve()
		{
			foreach (PacketTypes id in Enum.GetValues(typeof(PacketTypes)))
				TypeIdHelper.GetType((int) id);
			// Hand reads its default IRegHelper once, when first used; DatabaseModule registers it at start before any
			// hand is parsed: the tests' hands judge their players with no stats
			global::Common.Workflow.RegisterInstance<ZenreVex.Database.IRegHelper>(new ZenreVex.DataView.RegHelper_EveryoneFish());
			// ZenreVexModule registers the memory monitor (not started here) before any statistics cache is made, which joins it
			global::Common.Workflow.RegisterInstance(new global::Common.MemoryMonitor(new ZenreVex.Database.Services.ImportMemoryLimitPolicy(8000f), 10000, null));
		}
	}
}
