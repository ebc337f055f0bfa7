using System;
using System.Collections.Generic;

namespace ZenreVex.Common
{
    public partial class DragInfo
    {
        public DragInfo()
        {
            Datas = new Dictionary<Type, object>();
        }
    }
}
