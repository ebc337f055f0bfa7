using System.Collections.Generic;

namespace ZenreVex.ParseAndProcess
{
    public partial class StreetParsedData
    {
        public StreetParsedData()
        {
            Actions = new List<ActionParsedData>();
        }
    }
}
