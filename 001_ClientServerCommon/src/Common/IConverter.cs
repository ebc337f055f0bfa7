namespace Common
{
    /// <summary>Makes a TResult out of a TSource.</summary>
    public interface IConverter<in TSource, out TResult>
    {
        TResult Convert(TSource source);
    }
}
