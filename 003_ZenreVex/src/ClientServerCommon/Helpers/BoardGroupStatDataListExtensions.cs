using System;
using System.Collections.Generic;
using System.Linq;
using ZenreVex.DataModel;

namespace ClientServerCommon.Helpers
{
    public static class BoardGroupStatDataListExtensions
    {
        /// <summary>
        /// The data of a board group in the list; a new empty one of that group is added when the list has none.
        /// </summary>
        public static BoardGroupStatData GetOrCreate(this List<BoardGroupStatData> datas, Func<BoardGroupStatData, bool> predicate, ushort boardGroupId)
        {
            var data = datas.FirstOrDefault(predicate);
            if (data == null)
            {
                data = new BoardGroupStatData { BoardGroupId = boardGroupId };
                datas.Add(data);
            }

            return data;
        }
    }
}
