using System.Collections.Generic;
using System.Linq;

namespace Common
{
    /// <summary>A dictionary as log text: "key = value", one pair per line.</summary>
    public class DictionaryLogConverter<TKey, TValue>
    {
        public string Convert(object value)
        {
            return value is IDictionary<TKey, TValue> dictionary
                ? string.Join("\n", dictionary.Select(x => x.Key + " = " + x.Value))
                : "<null>";
        }
    }
}
