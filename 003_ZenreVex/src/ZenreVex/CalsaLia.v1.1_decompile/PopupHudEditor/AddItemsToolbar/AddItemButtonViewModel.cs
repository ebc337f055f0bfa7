/*
 * View models for the toolbar's add buttons, each building a new editor item to hand to a drag
 * through IDragSource.GetDragData. The base class keeps a factory for the undo/redo manager, and
 * each subclass wraps a freshly made model in a page item view model that shares that manager.
 * Most sizes are fixed defaults, but the stats table and preflop diagram take their last-used
 * values from configuration singletons. The postflop button instead returns a value derived from
 * configuration, with no view model.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;
using Common;
using ZenreVex.Common;
using ZenreVex.Common.UndoRedo.Zenmenia;
using ZenreVex.Config;
using ZenreVex.Model;

namespace ZenreVex.PopupHudEditor.AddItemsToolbar;

public abstract class AddItemButtonViewModel : ObservableObject, IDragSource
{
	/// <summary>
	/// A factory is stored instead of a manager, so the manager is fetched again every time
	/// UndoRedoManager is read.
	/// </summary>
	private readonly Func<UndoRedoManager> getUndoRedoManager;

	public UndoRedoManager UndoRedoManager => this.getUndoRedoManager();

	public AddItemButtonViewModel(Func<UndoRedoManager> getUndoRedoManager)
	{
		this.getUndoRedoManager = getUndoRedoManager;
	}

	/// <summary>
	/// In every subclass shown, each call builds new objects, so two drags never share an item.
	/// </summary>
	public abstract object GetDragData();
}
public class AddTabsButtonViewModel : AddItemButtonViewModel
{
	public AddTabsButtonViewModel(Func<UndoRedoManager> getUndoRedoManager)
		: base(getUndoRedoManager)
	{
	}

	public override object GetDragData()
	{
		// The new tab item gets a popup holding one page, titled "new tab".
		Popup popup = new Popup
		{
			StatPages = new List<StatPage>
			{
				new StatPage
				{
					Title = "new tab"
				}
			}
		};
		// The bounds start at the origin with a fixed size of 800 by 600.
		StatPageItem statPageItem = new StatPageItem
		{
			Bounds = new Rect(0.0, 0.0, 800.0, 600.0)
		};
		return new StatPageItemViewModel(statPageItem, new PopupViewModel(popup, base.UndoRedoManager), base.UndoRedoManager, null);
	}
}
public class AddNotesContainerButtonViewModel : AddItemButtonViewModel
{
	public AddNotesContainerButtonViewModel(Func<UndoRedoManager> getUndoRedoManager)
		: base(getUndoRedoManager)
	{
	}

	public override object GetDragData()
	{
		// Notes containers use a smaller fixed size of 400 by 300.
		NotesContainer item = new NotesContainer();
		StatPageItem statPageItem = new StatPageItem
		{
			Bounds = new Rect(0.0, 0.0, 400.0, 300.0)
		};
		return new StatPageItemViewModel(statPageItem, new NotesContainerViewModel(item, null), base.UndoRedoManager, null);
	}
}
public class AddStatsTableButtonViewModel : AddItemButtonViewModel
{
	public AddStatsTableButtonViewModel(Func<UndoRedoManager> getUndoRedoManager)
		: base(getUndoRedoManager)
	{
	}

	public override object GetDragData()
	{
		// The first entry of LastAddedTableSizes is used when one exists. For example, a first
		// entry of 8 columns by 4 rows gives an 8 by 4 table. An empty list falls back to 16
		// columns by 12 rows.
		TableSize tableSize = ConfigPopupHudEditor.I.LastAddedTableSizes.FirstOrDefault() ?? new TableSize(16, 12);
		// The table starts with the chosen dimensions and no cells.
		StatsTable table = new StatsTable(tableSize.Columns, tableSize.Rows, Array.Empty<StatsTableCell>());
		StatsTableViewModel statsTableViewModel = new StatsTableViewModel(table, base.UndoRedoManager, null);
		// Unlike the other items, no bounds are set here.
		StatPageItem statPageItem = new StatPageItem();
		return new StatsTablePageItemViewModel(statPageItem, statsTableViewModel, base.UndoRedoManager, null);
	}
}
public class AddPreflopDiagramButtonViewModel : AddItemButtonViewModel
{
	public AddPreflopDiagramButtonViewModel(Func<UndoRedoManager> getUndoRedoManager)
		: base(getUndoRedoManager)
	{
	}

	public override object GetDragData()
	{
		// The diagram reuses the size id from the most recently created preflop diagram.
		ZenreVex.Model.PreflopDiagramOptions diagramOptions = new ZenreVex.Model.PreflopDiagramOptions
		{
			SizeId = ConfigPreflopDiagram.I.LastCreatedDiagramSizeId
		};
		// The width and height are NaN, so this code sets no fixed size, only the origin.
		StatPageItem statPageItem = new StatPageItem
		{
			Bounds = new Rect(0.0, 0.0, double.NaN, double.NaN)
		};
		return new PreflopDiagramPageItemViewModel(statPageItem, new PreflopDiagramViewModel(diagramOptions, null, base.UndoRedoManager), base.UndoRedoManager, null);
	}
}
public class AddHandsContainerButtonViewModel : AddItemButtonViewModel
{
	public AddHandsContainerButtonViewModel(Func<UndoRedoManager> getUndoRedoManager)
		: base(getUndoRedoManager)
	{
	}

	public override object GetDragData()
	{
		HandsContainer item = new HandsContainer();
		StatPageItem statPageItem = new StatPageItem
		{
			Bounds = new Rect(0.0, 0.0, 600.0, 600.0)
		};
		return new StatPageItemViewModel(statPageItem, new HandsContainerViewModel(item, base.UndoRedoManager, null), base.UndoRedoManager, null);
	}
}
public class AddPostflopDiagramButtonViewModel : AddItemButtonViewModel
{
	public AddPostflopDiagramButtonViewModel(Func<UndoRedoManager> getUndoRedoManager)
		: base(getUndoRedoManager)
	{
	}

	public override object GetDragData()
	{
		return new ConfigPopupHudEditor().LastPostflopDiagramInfo.CloneByProto();
	}
}
