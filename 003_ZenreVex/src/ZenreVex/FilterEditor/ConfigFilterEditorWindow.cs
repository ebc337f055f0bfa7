/*
 * Holds the filter editor's window layout settings, serialized with protobuf member tags 1 to 3
 * and reached through a lazily loaded singleton.
 */
using Common;
using ProtoBuf;
using System;

namespace ZenreVex.FilterEditor
{
    [Serializable]
    [ProtoContract]
    public class ConfigFilterEditorWindow : SingleFileObject<ConfigFilterEditorWindow>
    {
        private static ConfigFilterEditorWindow instance;
        [ProtoMember( 1 )]
        public bool IsFitersTreeCollapsed;
        [ProtoMember( 2 )]
        public double FiltersTreeWidth;
        [ProtoMember( 3 )]
        public double ActionDetailsPanelWidth;

        public static ConfigFilterEditorWindow I
        {
            // The first read calls Load on a new instance and caches the result. Later reads
            // return the cached object.
            get { return instance ?? ( instance = new ConfigFilterEditorWindow().Load() ); }
        }
    }
}
