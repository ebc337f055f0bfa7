using System.Collections.Generic;
using Common;

namespace ZenreVex.Model
{
    public partial class Popup
    {
        public Popup()
        {
            StatPages = new List<StatPage>();
        }

        /// <summary>A popup of one page.</summary>
        public Popup(StatPage page)
        {
            StatPages = new List<StatPage> { page };
            Id = IdHelper.GenerateUniqueId();
        }
    }
}
