/*
 * Keeps the popup/HUD editor's remembered UI state (previewed hand history, recent table sizes and
 * backgrounds, panel widths, collapse flags, last profile ids) as a protobuf contract, loaded once
 * through I.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using Common;
using ZenreVex.Common;
using ProtoBuf;

namespace ZenreVex.PopupHudEditor
{
  [ProtoContract]
  public partial class ConfigPopupHudEditor : SingleFileObject<ConfigPopupHudEditor>
  {
    private static ConfigPopupHudEditor _i;

    [ProtoMember(1)]
    public string PreviewedHandHistory;
    [ProtoMember(2)]
    public List<TableSize> LastAddedTableSizes;
    [ProtoMember(3)]
    public List<string> LastSelectedBackgrounds;
    /// <summary>
    /// IsRequired makes protobuf-net write both widths even when they are zero.
    /// </summary>
    [ProtoMember(4, IsRequired = true)]
    public double FiltersTreeWidth;
    [ProtoMember(5, IsRequired = true)]
    public double PropertiesPanelWidth;
    [ProtoMember(6)]
    public int LastSelectedPopupProfileId;
    [ProtoMember(7)]
    public int LastSelectedHudProfileId;
    [ProtoMember(8)]
    public bool IsPropertiesPanelCollapsed;
    [ProtoMember(9)]
    public bool IsFiltersPanelCollapsed;
    /// <summary>
    /// Lacks ProtoMember, so protobuf-net skips it.
    /// </summary>
    public PostflopDiagramDragInfo LastPostflopDiagramInfo;

    [OnDeserializing]
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnDeseriale(StreamingContext context)
    {
      // Called before reading; protobuf-net appends list items to an existing list, so this
      // prevents duplicates.
      LastAddedTableSizes?.Clear();
    }

    public static ConfigPopupHudEditor I => _i ?? (_i = new ConfigPopupHudEditor().Load());
  }
}
