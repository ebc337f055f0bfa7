/*
 * Defines the note display settings: two font sizes and five color or brush values stored as
 * strings. The class keeps one shared instance, which it loads on first use, and protobuf-net
 * serializes its fields under fixed member numbers.
 */
using System;
using System.Runtime.CompilerServices;
using Common;
using ZenreVex.Config;
using ProtoBuf;
namespace ZenreVex.DataView
{
    [Serializable]
    [ViewModel(typeof(ConfigNotesViewModel))]
    [Config]
    [ProtoContract]
    public partial class ConfigNotes : SingleFileObject<ConfigNotes>
    {
        public static ConfigNotes I
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return ConfigNotes.configNotes ?? (ConfigNotes.configNotes = new ConfigNotes().Load());
            }
        }

        private static ConfigNotes configNotes;

        /// <summary>
        /// protobuf-net writes each field under its ProtoMember number, so changing or reusing a
        /// number stops saved data from mapping back to the right field.
        /// </summary>
        [ProtoMember(1)]
        public double NotesFontSize;

        [ProtoMember(2)]
        public string NotesForeground;

        [ProtoMember(3)]
        public double DateFontSize;

        [ProtoMember(4)]
        public string DateForeground;

        [ProtoMember(5)]
        public string Background;

        [ProtoMember(6)]
        public string SeparatorBrush;

        [ProtoMember(7)]
        public string StatNoteMarkerBrush;
    }
}
