/*
 * Migrates single-file configs from the old format by loading the old object, converting it,
 * saving the new one and deleting the old file.
 */
using System;
using System.IO;
using Common;
using ConvertFrom2_0Lib.Old;
using ZenreVex.Config;

namespace ConvertFrom2_0Lib
{
    public class ConfigConverter
    {
        /// <summary>
        /// Returns default(TNew) when the file does not exist or when any step throws. The
        /// exception is logged and not rethrown, so one failed config does not stop the callers.
        /// The old file is deleted only after Save succeeds, so a failure leaves it in place.
        /// </summary>
        public static TNew ConvertConfig<TOld,TNew>(string relativePath, ISaveLoadObjectService iLoadObjectService = null) where TOld : IOldConvert<TNew> where TNew : SingleFileObject<TNew>, new()
        {
            try
            {
                if (!File.Exists(Path.Combine(Environment.CurrentDirectory, relativePath)))
                {
                    return default(TNew);
                }
                // With no service passed, old configs are read as XML.
                ISaveLoadObjectService loadObjectService = iLoadObjectService ?? new SaveLoadObjectXML();
                var oldConfig = loadObjectService.LoadObject<TOld>(Path.Combine(Environment.CurrentDirectory, relativePath));
                var newConfig = oldConfig.Convert();
                newConfig.Save();
                FileHelper.RemoveIfExists(Path.Combine(Environment.CurrentDirectory, relativePath));
                return newConfig;
            }
            catch (Exception e)
            {
                Logger.Main.LogException($"Error when convert {typeof(TOld)} to {typeof(TNew)} from \n{relativePath}",e);
                return default(TNew);
            }
        }

        public static ZenreVex.Config.ConfigColorMarkers ConvertConfigColorMarkers()
        {
            // Reads Config/colorMarkers.cg with the default XML loader.
            return ConvertConfig<ConvertFrom2_0Lib.Old.ConfigColorMarkers, ZenreVex.Config.ConfigColorMarkers>(Path.Combine("Config", "colorMarkers.cg"));
        }
    }
}
