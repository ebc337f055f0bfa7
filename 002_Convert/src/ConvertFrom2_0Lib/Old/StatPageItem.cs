/*
 * Base for anything placed on a stat page, storing its position, size, grid data and display
 * options.
 */
using System;
using System.Windows;

namespace ConvertFrom2_0Lib.Old
{
    [ProtoBuf.ProtoContract]
    public class StatPageItem : ProtoObject
    {
        [ProtoBuf.ProtoMember(1)]
        public Guid IdInPage;
        [ProtoBuf.ProtoMember(2)]
        public Point StartPointXY;
        [ProtoBuf.ProtoMember(4)]
        public double Width;
        [ProtoBuf.ProtoMember(5)]
        public double Height;
        [ProtoBuf.ProtoMember(6)]
        public ElementInGridData GridData;
        [ProtoBuf.ProtoMember(11)]
        public DisplayOptions DisplayOptions;

        /// <summary>
        /// An item at (10, 5) sized 40 by 20 yields a Rect from (10, 5) to (50, 25).
        /// </summary>
        public Rect GetRect()
        {
            return new Rect(this.StartPointXY.X, this.StartPointXY.Y, this.Width, this.Height);
        }
    }
}
