/*
 * Chooses the UI language from the thread's UI culture name, which OnPreviewApplicatonLoading
 * captures. Until that runs, or for any culture not starting with "ru-" or ending with "-RU",
 * English is returned.
 */
using System.Threading;

namespace ZenreVex.Common
{
    public class LanguageHelper
    {
        public static string DefaultCultureName;

        public static Languages GetDefaultLanguage()
        {
            if (DefaultCultureName == null)
                return Languages.English;
            if (DefaultCultureName.StartsWith("ru-") || DefaultCultureName.EndsWith("-RU"))
                return Languages.Русский;
            return Languages.English;
        }

        public static void OnPreviewApplicatonLoading()
        {
            DefaultCultureName = Thread.CurrentThread.CurrentUICulture.Name;
        }
    }
}
