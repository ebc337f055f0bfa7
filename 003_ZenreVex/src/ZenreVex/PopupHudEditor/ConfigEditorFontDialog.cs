using Common;
using ZenreVex.Common;
using ProtoBuf;

namespace ZenreVex.PopupHudEditor
{
    [ProtoContract]
    public class ConfigEditorFontDialog : SingleFileObject<ConfigEditorFontDialog>
    {
        private static ConfigEditorFontDialog instance;
        [ProtoMember(1)]
        public bool IsLastAppliedTemplatedFont;
        [ProtoMember(2)]
        public int LastAppliedTemplatedFontId;
        [ProtoMember(3)]
        public FontOptions LastAppliedFont;

        /// <summary>
        /// The null-coalescing assignment caches the loaded object, and every later call returns
        /// it.
        /// </summary>
        public static ConfigEditorFontDialog I => instance ?? (instance = new ConfigEditorFontDialog().Load());
    }
}
