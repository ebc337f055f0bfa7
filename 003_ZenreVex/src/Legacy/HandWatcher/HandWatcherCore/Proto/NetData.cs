/*
 * Exposes a process-wide static AssymetricOpenedKeyAnswer field, null until assigned.
 */
using System.Collections.Concurrent;

using ClientServerCommon;

namespace ZenreVex
{
	public class NetData
	{
        public static AssymetricOpenedKeyAnswer KeyAnswer;
    }
}
