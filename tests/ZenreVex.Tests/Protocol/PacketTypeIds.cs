using System;
using System.Runtime.CompilerServices;
using ClientServerCommon;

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
		}
	}
}
