using Common;

namespace ZenreVex.Database
{
    public partial class ConfigDbServer
    {
        /// <summary>The bundled server answers on this machine with the default connection, and keeps the
        /// program's database under the name the loader offers ("CalsaLia3") until the user picks another.</summary>
        public ConfigDbServer()
        {
            BundledServerConnection = new ServerConnection();
            BundledServerDatabaseName = "CalsaLia3";
        }
    }
}
