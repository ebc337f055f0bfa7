/*
 * Lazily loads and caches the server description from the first non-blank line of servers.txt;
 * assigning ServerInfo replaces the cache.
 */
namespace ZenreVex
{
    using System.Runtime.CompilerServices;
    using System.IO;
    using System.Linq;
    using ClientServerCommon;
    using global::Common;

    public class ServersProvider
    {
        public static ServerInfo _serverInfo;
        public static ServerInfo ServerInfo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if(_serverInfo == null)
                {
                    // A missing file or a file of only blank lines throws here and leaves the
                    // cache null, so the next read retries.
                    _serverInfo = ServerInfo.Parse(File.ReadAllLines("servers.txt").Where(x => !string.IsNullOrWhiteSpace(x)).First());
                }

                return _serverInfo;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _serverInfo = value;
            }
        }
    }
}
