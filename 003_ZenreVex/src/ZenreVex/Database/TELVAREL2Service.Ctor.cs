using Common;

namespace ZenreVex.Database
{
    public partial class TELVAREL2Service
    {
        public TELVAREL2Service(string databaseName, ServerConnection serverConnection)
        {
            DatabaseName = databaseName;
            ServerConnection = serverConnection;
        }
    }
}
