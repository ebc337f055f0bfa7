/*
 * Keeps a cached yes/no flag derived from two stored serial-key slots. The getter works it out
 * once per process: true only when the "appoptions" key is non-null and equals the "appoptionsx"
 * key. The setter can only turn the flag on, by copying the first slot's key into the second.
 * Setting false, or having no key, changes nothing.
 */
using System.Runtime.CompilerServices;

namespace ZenreVex.Config
{
    public class ConfigRoomsRestrictions
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ConfigRoomsRestrictions()
        {
        }

        private static bool? isAware;

        public static bool IsAware
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // After the first read the flag is cached, so later key changes are seen only when
                // they come through the setter.
                if (!isAware.HasValue)
                {
                    var serialKey = SerialKeyProvider.ReadKey("appoptions");
                    isAware = serialKey != null && serialKey == SerialKeyProvider.ReadKey("appoptionsx");
                }
                return isAware.Value;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                var serialKey = SerialKeyProvider.ReadKey("appoptions");
                if (value && serialKey.HasValue)
                {
                    isAware = true;
                    SerialKeyProvider.SetSerialKey(serialKey.Value, "appoptionsx");
                }
            }
        }
    }
}
