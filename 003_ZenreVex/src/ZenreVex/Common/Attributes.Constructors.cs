using System.Collections.Generic;
using System.Linq;
using ZenreVex.Poker;

namespace ZenreVex.Common
{
    public partial class ClassNameAttribute
    {
        public ClassNameAttribute(string value)
        {
            Value = value;
        }
    }

    public partial class AbbreviationAttribute
    {
        public AbbreviationAttribute(string value)
        {
            Value = value;
        }
    }

    public partial class NameAttribute
    {
        public NameAttribute(string value)
        {
            Value = value;
        }
    }

    public partial class HhConvertersAttribute
    {
        public HhConvertersAttribute(params HhConverters[] converters)
        {
            Converters = converters.ToList();
        }
    }

    public partial class SideSoftwareAttribute
    {
        public SideSoftwareAttribute(params Hud.SideSoftware[] sideSoftwares)
        {
            SideSoftwares = sideSoftwares.ToList();
        }
    }
}
