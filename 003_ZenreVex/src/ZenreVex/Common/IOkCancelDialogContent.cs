using System;

namespace ZenreVex.Common
{
    public interface IOkCancelDialogContent
    {
        Boolean OkCanExecute();
    }
}
