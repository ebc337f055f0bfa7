using Common;

namespace ZenreVex.Database
{
  public static class DatabaseTypesExtensions
  {
    /// <summary>
    /// Every supported database type combined as bit flags.
    /// </summary>
    public static DatabaseTypes AllDatabaseTypes = DatabaseTypes.HM1 | DatabaseTypes.HM2 | DatabaseTypes.PT4 | DatabaseTypes.TELVAREL2 | DatabaseTypes.TELVAREL3;
  }

  public class DatabaseDialogResult
  {
    public ServerConnection ServerConnection;
    public string DatabaseName;
    public DatabaseTypes DatabaseType;
  }
}
