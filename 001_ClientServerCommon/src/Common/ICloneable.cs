namespace Common
{
    public interface ICloneable<T>
    {
        T Clone();
    }
}
