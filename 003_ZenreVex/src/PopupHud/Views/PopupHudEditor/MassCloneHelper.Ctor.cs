using System;
using System.Collections.Generic;
using Common;
using ZenreVex.Common;
using ZenreVex.Model;

namespace ZenreVex.PopupHudEditor
{
    public partial class MassCloneHelper
    {
        /// <summary>
        /// A mass clone operation: each filter is cloned once (the pairs of original and clone ids are kept), into
        /// the program's filters repository.
        /// </summary>
        public MassCloneHelper()
        {
            clonedFilters = new List<Tuple<int, int>>();
            filterSource = Workflow.Get<Repository<Filter>>();
        }
    }
}
