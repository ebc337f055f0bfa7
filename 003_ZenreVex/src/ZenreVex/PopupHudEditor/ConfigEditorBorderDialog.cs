using Common;
using ZenreVex.Common;
using ProtoBuf;

namespace ZenreVex.PopupHudEditor
{
    [ProtoContract]
    public class ConfigEditorBorderDialog : SingleFileObject<ConfigEditorBorderDialog>
    {
        private static ConfigEditorBorderDialog instance;
        /// <summary>
        /// The tag numbers identify fields in saved data, so renumbering them makes earlier saves
        /// load into the wrong fields.
        /// </summary>
        [ProtoMember(1)]
        public bool IsLastAppliedTemplatedBorder;
        [ProtoMember(2)]
        public int LastAppliedTemplatedBorderId;
        [ProtoMember(3)]
        public BorderOptions LastAppliedCustomBorder;

        public static ConfigEditorBorderDialog I => instance ?? (instance = new ConfigEditorBorderDialog().Load());
    }
}
