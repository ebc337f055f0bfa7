using Common;

namespace ZenreVex.Database
{
    public abstract partial class SideTrackerServiceBase
    {
        protected SideTrackerServiceBase(string databaseName, ServerConnection serverConnection)
        {
            DatabaseName = databaseName;
            ServerConnection = serverConnection;
        }
    }
}
