namespace Common
{
    /// <summary>Names the server and the database that <see cref="ConnectionProvider"/> connects to.</summary>
    public interface IConnectionProvider
    {
        ServerConnection ServerConnection { get; }

        string DatabaseName { get; }
    }
}
