namespace Common
{
    /// <summary>
    /// Holds a value that may be null, so that null can be shown and chosen as a value of its own
    /// </summary>
    public class NullableContainer
    {
        public NullableContainer(object value)
        {
            Value = value;
        }

        public object Value { get; }

        public bool IsNull => Value == null;

        public override string ToString()
        {
            return Value?.ToString() ?? string.Empty;
        }

        public override bool Equals(object obj)
        {
            return obj is NullableContainer other && Equals(Value, other.Value);
        }

        public override int GetHashCode()
        {
            return Value?.GetHashCode() ?? 0;
        }
    }
}
