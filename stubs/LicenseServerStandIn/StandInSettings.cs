// Part of the stand-in for the company's licence/update server (see LicenseServer.cs).
using System.IO;
using ClientServerCommon;
using Newtonsoft.Json;

namespace LicenseServerStandIn
{
    /// <summary>The stand-in's own settings (standin.json in its folder): the version it announces and the
    /// purchase page it names. Nothing here can grant a licence or a trial.</summary>
    public class StandInSettings
    {
        public VersionInfo VersionInfo = new VersionInfo();

        public string PurchaseUrl;

        public static StandInSettings Load(string path)
        {
            return File.Exists(path)
                ? JsonConvert.DeserializeObject<StandInSettings>(File.ReadAllText(path))
                : new StandInSettings();
        }
    }
}
