namespace Common
{
    public interface IHasId
    {
        int Id { get; }
    }
}
