namespace Common
{
    /// <summary>A shared box around a value: whoever holds the reference sees the value replaced.</summary>
    public class ObjectReference<T>
    {
        public T Value;

        public ObjectReference()
        {
        }

        public ObjectReference(T value)
        {
            Value = value;
        }
    }
}
