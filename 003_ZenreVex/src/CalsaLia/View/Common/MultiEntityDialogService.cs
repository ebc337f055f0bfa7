
/*
 * Implements IMultiEntityDialogService, where both dialog methods throw NotSupportedException
 * whenever called.
 */
using System;

namespace ZenreVex.Common
{
    public class MultiEntityDialogService : IMultiEntityDialogService
    {
        public T ShowSearchDialog<T>() where T : MultiEntity { throw new NotSupportedException(); }
        public string ShowNewNameDialog<T>(string initialName) { throw new NotSupportedException(); }
    }
}
