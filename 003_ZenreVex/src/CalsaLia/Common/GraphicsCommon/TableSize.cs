/*
 * Holds a table's row and column counts for protobuf and binary serialization, and wraps a size in
 * event arguments.
 */
using System;
using ProtoBuf;

namespace ZenreVex.Common
{
  [ProtoContract]
  [Serializable]
  // ReSharper disable once InconsistentNaming
  public partial class TableSize : IEquatable<TableSize>
  {
    /// <summary>
    /// Protobuf field numbers identify these properties in serialized data, so changing them breaks
    /// reading data written before.
    /// </summary>
    [ProtoMember(1)]
    public int Rows { get; set; }

    [ProtoMember(2)]
    public int Columns { get; set; }

    /// <summary>
    /// Sizes are equal when both rows and columns match.
    /// </summary>
    public bool Equals(TableSize other)
    {
      return other.Rows == Rows && other.Columns == Columns;
    }
  }

  // ReSharper disable once InconsistentNaming
  public class TableSizeEventArgs : EventArgs
  {
    public TableSize TableSize;
  }
}
