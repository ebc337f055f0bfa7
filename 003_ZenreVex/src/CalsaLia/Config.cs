/*
 * Keeps one lazily loaded ConfigWindowsPositions instance that maps window titles to placement
 * strings, serialized with protobuf. GetPlacement and SetPlacement both read and write the shared
 * Placements dictionary through that instance.
 */
using System;
using System.Windows;
using ZenreVex.Config;
using System.Runtime.CompilerServices;
using Common;
using WpfLib;
using Common.CompositeEvents;
using ClientServerCommon;
using ZenreVex.Poker;
using ZenreVex.Common;
using ProtoBuf;



namespace ZenreVex.Common
{
    #region Not for saving
    [ProtoContract, Serializable]
    public partial class ConfigWindowsPositions : SingleFileObject<ConfigWindowsPositions>
    {
        static ConfigWindowsPositions m_instance = null;
        public static ConfigWindowsPositions I
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_instance ?? (m_instance = new ConfigWindowsPositions().Load()); }
        }

        /// <summary>
        /// Keyed by window title, which both accessors below use.
        /// </summary>
        [ProtoMember(1)]
        public SerializableDictionary<string, string> Placements;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetPlacement(string wndTitle)
        {
            return Placements.GetValue(wndTitle);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetPlacement(string wndTitle, string placement)
        {
            Placements.AddOrSet(wndTitle, placement);
        }
    }
    #endregion
}
