using System.Collections.Generic;

namespace ZenreVex.DataView.HandList
{
    public partial class HandListViewManual
    {
        /// <summary>An empty list of hands, as a template holds it (HandsMenu's PART_HandListViewManual); hands are added to it.</summary>
        public HandListViewManual() : this(new List<HandViewProps>())
        {
        }
    }
}
