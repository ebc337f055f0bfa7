/*
 * Base for named entities that protobuf-net can store and restore as any of the subtypes tagged
 * 10–25, with the shared fields on tags 1–8. Instances sort by Name, and ToString returns Name. An
 * entity counts as locked when a pack id is set, and PathDirectory is held only in memory.
 */
using System;
using System.Runtime.CompilerServices;
using ZenreVex.Model;
using ZenreVex.RangeResearch;
using ProtoBuf;
using static System.Runtime.CompilerServices.MethodImplOptions;

namespace ZenreVex.Common
{
  /// <summary>
  /// The serializer uses these tag numbers to pick the subtype in the data, so each number must
  /// stay with its type; the order of the attributes does not matter.
  /// </summary>
  [ProtoContract]
  [ProtoInclude(10, typeof(Filter))]
  [ProtoInclude(11, typeof(FilterGroup))]
  [ProtoInclude(12, typeof(StatPage))]
  [ProtoInclude(13, typeof(HudProfile))]
  [ProtoInclude(14, typeof(PopupProfile))]
  [ProtoInclude(15, typeof(PlayerTypeProfile))]
  [ProtoInclude(16, typeof(TemplatedBorder))]
  [ProtoInclude(17, typeof(TemplatedBackground))]
  [ProtoInclude(18, typeof(TemplatedFont))]
  [ProtoInclude(19, typeof(Template<BorderOptions>))]
  [ProtoInclude(20, typeof(Template<FontOptions>))]
  [ProtoInclude(21, typeof(Template<CellBackground>))]
  [ProtoInclude(22, typeof(ExpressionStat))]
  [ProtoInclude(24, typeof(RangeReport))]
  [ProtoInclude(25, typeof(PlayerAlias))]
  [ProtoInclude(23, typeof(Badge))]
  [Serializable]
  public class MultiEntity : ProtoObject, IComparable<MultiEntity>, global::Common.IHasId
  {
    [ProtoMember(1)]
    public int Id { get; set; }

    [ProtoMember(2)]
    public string Name { get; set; }

    [ProtoMember(3)]
    public bool IsBase { get; set; }

    [ProtoMember(4)]
    public string Description { get; set; }

    [ProtoMember(5)]
    public string PackId;

    [ProtoMember(6)]
    public string PackName;

    [ProtoMember(7)]
    public bool IsHiddenInEditor;

    [ProtoMember(8)]
    public bool ShouldBeRemovedIfNotPurchased;

    /// <summary>
    /// A null, empty or whitespace PackId counts as unlocked.
    /// </summary>
    public bool IsLocked => !String.IsNullOrWhiteSpace(PackId);

    /// <summary>
    /// This property has no ProtoMember attribute, so protobuf-net does not write it.
    /// </summary>
    public string PathDirectory { get; set; }

    /// <summary>
    /// Сравнивает два элемента.
    /// </summary>
    /// <param name="other">Описание переменной элемента сравнения.</param>
    /// <returns>0 если элементы равны. Меньше нуля если this меньше чем other. Больше нуля если this больше чем other.</returns>
    [MethodImpl(NoInlining)]
    public int CompareTo(MultiEntity other)
    {
      // Null sorts before every entity.
      if (other == null)
        return 1;

      // Ordinal comparison puts uppercase before lowercase, so "Zed" sorts before "alpha"; a null
      // Name sorts first.
      return String.Compare(Name, other.Name, StringComparison.Ordinal);
    }

    [MethodImpl(NoInlining)]
    public override string ToString()
    {
      return Name;
    }
  }
}
