/*
 * Sets up the protobuf-net contracts for shared model objects. ProtoObject lists tags 101–117 so
 * the serializer can write and restore the concrete subclass, with MultiEntity on tag 107.
 * SerializableThickness stores four edge values as protobuf fields 1–4 and converts them to a WPF
 * Thickness.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows;
using ZenreVex.Model;
using NCalc;
using ProtoBuf;
using static System.Runtime.CompilerServices.MethodImplOptions;

namespace ZenreVex.Common
{
  /// <summary>
  /// The tag numbers are written into the stored data, so changing or reusing one stops earlier
  /// data from reading back as the same type.
  /// </summary>
  [ProtoContract]
  [Serializable]
  [ProtoInclude(101, typeof(TextCellContent))]
  [ProtoInclude(102, typeof(StatsTable))]
  [ProtoInclude(103, typeof(StatPageItem))]
  [ProtoInclude(105, typeof(StatCellContent))]
  [ProtoInclude(106, typeof(NotesContainer))]
  [ProtoInclude(107, typeof(MultiEntity))]
  [ProtoInclude(108, typeof(HandsContainer))]
  [ProtoInclude(109, typeof(PreflopDiagramOptions))]
  [ProtoInclude(110, typeof(Popup))]
  [ProtoInclude(111, typeof(PostflopDiagramCellContent))]
  [ProtoInclude(112, typeof(HandStrengthCardCell))]
  [ProtoInclude(113, typeof(HandStrengthCardOperator))]
  [ProtoInclude(114, typeof(HandStrengthCard))]
  [ProtoInclude(115, typeof(NotesIconCellContent))]
  [ProtoInclude(116, typeof(BadgeCellContent))]
  [ProtoInclude(117, typeof(HandsCounterCellContent))]
  public class ProtoObject
  {
    /// <summary>
    /// The public parameterless constructor lets the serializer and subclasses create instances.
    /// </summary>
    [MethodImpl(NoInlining)]
    public ProtoObject()
    {
    }
  }

  [Serializable]
  [ProtoContract]
  public partial class SerializableThickness
  {
    [ProtoMember(1)]
    public double Left;

    [ProtoMember(2)]
    public double Top;

    [ProtoMember(3)]
    public double Right;

    [ProtoMember(4)]
    public double Bottom;

    /// <summary>
    /// The empty constructor leaves every edge at 0, which IsDefault reports as default.
    /// </summary>
    [MethodImpl(NoInlining)]
    public SerializableThickness()
    {
      
    }

    /// <summary>
    /// Uses one value for all four edges, so 2 gives 2,2,2,2.
    /// </summary>
    [MethodImpl(NoInlining)]
    public SerializableThickness(double edge)
      : this(edge, edge, edge, edge)
    {
    }

    [MethodImpl(NoInlining)]
    public double MaxEdgeValue()
    {
      // Returns the largest edge: (1,4,2,3) gives 4.
      return Math.Max(Math.Max(Left, Top), Math.Max(Right, Bottom));
    }

    [MethodImpl(NoInlining)]
    public Thickness ToThickness()
    {
      return new Thickness(Left, Top, Right, Bottom);
    }

    [MethodImpl(NoInlining)]
    public bool IsDefault()
    {
      // Uses an exact comparison, so any non-zero edge, however small, means not default.
      if (Left != 0 || Top != 0 || Right != 0 || Bottom != 0)
        return false;

      return true;
    }

    /// <summary>
    /// string.Format uses the current culture, so in a comma-decimal culture 1.5 prints as "1,5"
    /// and collides with the separators.
    /// </summary>
    [MethodImpl(NoInlining)]
    public override string ToString()
    {
      //  ReSharper disable once UseStringInterpolation
      return string.Format("{0},{1},{2},{3}", Left, Top, Right, Bottom);
    }
  }
}
