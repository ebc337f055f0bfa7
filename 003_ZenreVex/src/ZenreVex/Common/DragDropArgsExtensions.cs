/*
 * Reads a typed payload from a WPF drag event's DragInfo entry, returning default when none is
 * present.
 */
using Common;
using System.Windows;

namespace ZenreVex.Common
{
    public static class DragDropArgsExtensions
    {
        public static T GetDragData<T>(this DragEventArgs args)
        {
            var data = args.Data.GetData(typeof(DragInfo))?.Cast<DragInfo>();
            return data != null ? data.GetData<T>() : default(T);
        }
    }
}
