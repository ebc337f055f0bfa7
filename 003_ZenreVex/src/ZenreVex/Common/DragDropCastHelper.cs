using System;
using System.Collections.Generic;
using System.Linq;

namespace ZenreVex.Common
{
    /// <summary>
    /// Hands the dragged data between the data contexts of the drag source (IDragSource, or IMultipleDragSource for
    /// several pieces) and of the drop target (IDropReceiver&lt;T&gt;): a drop target receives the first piece, in
    /// the source's order, of the types it declares, or the whole DragInfo when it declares that
    /// </summary>
    public static class DragDropCastHelper
    {
        /// <summary>
        /// The data the drag source gives, or null when the data context is no drag source or gives nothing
        /// </summary>
        public static DragInfo GetDragData(object dataContext)
        {
            if (dataContext is IMultipleDragSource multipleDragSource)
            {
                var infos = new DragInfo();
                multipleDragSource.GetDragDatas().ForEach(infos.AddDataAndCast);
                return infos.Datas.Count > 0 ? infos : null;
            }

            object data = (dataContext as IDragSource)?.GetDragData();
            if (data == null)
                return null;

            if (data is DragInfo dragInfo)
                return dragInfo;

            var info = new DragInfo();
            info.AddDataAndCast(data);
            return info;
        }

        public static bool CanDrop(object dataContext, DragInfo dragInfo)
        {
            return GetReceivable(dataContext, dragInfo).Any(x => (bool)x.Item1.GetMethod(nameof(IDropReceiver<object>.OnDragOver)).Invoke(dataContext, new[] { x.Item2 }));
        }

        public static void Drop(object dataContext, DragInfo dragInfo)
        {
            foreach (Tuple<Type, object> receivable in GetReceivable(dataContext, dragInfo))
            {
                if ((bool)receivable.Item1.GetMethod(nameof(IDropReceiver<object>.OnDragOver)).Invoke(dataContext, new[] { receivable.Item2 }))
                {
                    receivable.Item1.GetMethod(nameof(IDropReceiver<object>.Receive)).Invoke(dataContext, new[] { receivable.Item2 });
                    return;
                }
            }
        }

        /// <summary>
        /// Pairs of the IDropReceiver&lt;T&gt; interface of the data context and the dragged data that is a T (the
        /// DragInfo itself last)
        /// </summary>
        private static IEnumerable<Tuple<Type, object>> GetReceivable(object dataContext, DragInfo dragInfo)
        {
            if (dataContext == null || dragInfo?.Datas == null)
                yield break;

            Type[] receivers = dataContext.GetType().GetInterfaces().Where(x => x.IsGenericType && x.GetGenericTypeDefinition() == typeof(IDropReceiver<>)).ToArray();
            foreach (object data in dragInfo.Datas.Values.Append(dragInfo))
            {
                foreach (Type receiver in receivers.Where(x => x.GetGenericArguments()[0].IsInstanceOfType(data)))
                    yield return Tuple.Create(receiver, data);
            }
        }
    }
}
