namespace ZenreVex
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using global::Common;
    using ZenreVex.Common;
    using ZenreVex.Model;

    /// <summary>
    /// The packs of locked entities (filters, stats, badges, profiles) the user has: their ids go to the server in
    /// every packet header, and their files are encrypted with the packs' key.
    /// </summary>
    public class PacksProvider
    {
        public static readonly byte[] Key = { 0x3a, 0x71, 0x0c, 0xe4, 0x58, 0x9b, 0x22, 0xd6, 0x47, 0x15, 0xa8, 0x6f, 0xc3, 0x90, 0x2e, 0xb1 };

        public static readonly byte[] IV = { 0x84, 0x1d, 0x5e, 0xf2, 0x39, 0xa6, 0x07, 0xcb, 0x62, 0x9e, 0x13, 0x4d, 0xb8, 0x70, 0xe5, 0x2a };

        /// <summary>The key and vector files of packs saved by older versions were encrypted with.</summary>
        public static readonly byte[] KeyObsolete = { 0xd9, 0x26, 0x8b, 0x43, 0xf0, 0x1e, 0x75, 0xac, 0x39, 0xe2, 0x5c, 0x08, 0x97, 0x6b, 0xc4, 0x13 };

        public static readonly byte[] IVObsolete = { 0x5f, 0xb3, 0x0a, 0x7c, 0xe8, 0x24, 0x91, 0x4e, 0xd7, 0x36, 0xab, 0x60, 0x1f, 0xc5, 0x82, 0xf9 };

        /// <summary>The ids of the packs the user's entities come from. The list is filled in place, so the packet
        /// header that holds it sends the current ids.</summary>
        public static List<string> UsedPacksIds { get; } = new List<string>();

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void CheckUserPacksIds()
        {
            var packIds = GetPackIds<Filter>()
                .Union(GetPackIds<ExpressionStat>())
                .Union(GetPackIds<Badge>())
                .Union(GetPackIds<FilterGroup>())
                .Union(GetPackIds<HudProfile>())
                .Union(GetPackIds<PopupProfile>())
                .ToList();

            UsedPacksIds.Clear();
            UsedPacksIds.AddRange(packIds);
        }

        private static IEnumerable<string> GetPackIds<T>() where T : MultiEntity
        {
            return Workflow.Get<Repository<T>>()?.ListObjectsThreadSafe.Where(x => x.IsLocked).Select(x => x.PackId)
                ?? Enumerable.Empty<string>();
        }
    }
}
