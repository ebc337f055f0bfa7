using Common;
using ZenreVex.Common;
using ProtoBuf;

namespace ZenreVex.PopupHudEditor
{
    [ProtoContract]
    public class ConfigEditorBackgroundDialog : SingleFileObject<ConfigEditorBackgroundDialog>
    {
        private static ConfigEditorBackgroundDialog instance;
        [ProtoMember(1)]
        public bool IsLastAppliedTemplatedBackground;
        [ProtoMember(2)]
        public int LastAppliedTemplatedBackgroundId;
        [ProtoMember(3)]
        public ZenreVex.Model.CellBackground LastAppliedCustomBackground;

        /// <summary>
        /// Later reads return the cached object, so Load runs only once per process.
        /// </summary>
        public static ConfigEditorBackgroundDialog I => instance ?? (instance = new ConfigEditorBackgroundDialog().Load());
    }
}
