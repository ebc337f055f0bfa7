using System.Runtime.CompilerServices;
using Common;
using ProtoBuf;
using ZenreVex.Common;

namespace ZenreVex.Config
{
    [ProtoContract]
    public class ConfigLanguage : SingleFileObject<ConfigLanguage>
    {
        private static ConfigLanguage instance;

        public static ConfigLanguage I
            => instance ?? (instance = new ConfigLanguage().Load());

        [ProtoMember(1)]
        public Languages? CustomLanguage;

        /// <summary>
        /// When CustomLanguage is null, this falls back to LanguageHelper.GetDefaultLanguage, so a
        /// stored null means "use the default" rather than a fixed language.
        /// </summary>
        public Languages Language
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            { return CustomLanguage ?? LanguageHelper.GetDefaultLanguage(); }
        }
    }
}
