using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Common;

namespace ZenreVex.Common
{
    /// <summary>
    /// A Dictionary that stores information for Drag-Drop operations.<br/>
    /// Types (System.Type) are the Keys.<br/>
    /// Data are the Value.<br/>
    /// It stores at most one piece of Data per each Type.<br/>
    /// Add data by <code>AddData&lt;T&gt;(data)</code> method.
    /// Retrieve by <code>GetData&lt;T&gt;</code> method.
    /// </summary>
    public partial class DragInfo
    {
        public Dictionary<Type, object> Datas;
        public Point DropPoint;
        public T GetData<T>()
        {
            return (T)Datas.FirstOrDefault(kv => kv.Value is T).Value;
        }
        public DragInfo AddData<T>(T data)
        {
            Datas.AddOrSet(typeof(T), data);
            return this;
        }
        public void AddDataAndCast(object data)
        {
            if (data != null)
                Datas.AddOrSet(data.GetType(), data);
        }
        public IEnumerable<IDependsOnDropTarget> GetDatasDependantOnDropTarget()
        {
            return Datas.Values.OfType<IDependsOnDropTarget>();
        }
    }

}
