using System.Collections.Generic;
using ZenreVex.Model;

namespace ZenreVex
{
    public partial class HandStrengthProxy
    {
        /// <summary>An empty hand strength: no cells yet (HandStrengthCard.GetHandStrengthProxy adds them).</summary>
        public HandStrengthProxy()
        {
            Cells = new Dictionary<string, HandStrengthCardCell>();
        }
    }
}
