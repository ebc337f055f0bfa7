using System.Collections;
using System.Linq;

namespace Common
{
    /// <summary>A list as log text: its items, one per line.</summary>
    public class ListLogConverter
    {
        public string Convert(object value)
        {
            return value is IEnumerable items ? string.Join("\n", items.Cast<object>()) : "<null>";
        }
    }
}
