/*
 * Lets the user edit the flop, turn and river filter-group lists and saves them back as id lists.
 * SetModel resolves each stored list into FilterGroup entities and passes them through NotNull. It
 * wraps each list in a SelectedFilterGroupsViewModel that has its own new UndoRedoManager, so each
 * street keeps a separate undo history, and every SetModel call starts those histories again.
 * GetModel replaces each model list with the Ids of the current groups, in their current order.
 */
using System.Linq;
using ZenreVex.Common;
using ZenreVex.FilterEditor;
using ZenreVex.Model;
using Common;
using ZenreVex.Common.UndoRedo.Zenmenia;

namespace ZenreVex.Config
{
	public partial class ConfigBoardGroupsViewModel : ConfigViewModelBase<ConfigBoardGroups>
	{
		AvailableFilterGroupsViewModel availableGroups;
		SelectedFilterGroupsViewModel flopGroups;
		SelectedFilterGroupsViewModel turnGroups;
		SelectedFilterGroupsViewModel riverGroups;

		public override void SetModel(ConfigBoardGroups model)
		{
			// Each street gets its own manager, so an undo on flop groups cannot touch the turn or
			// river lists.
			FlopGroups = new SelectedFilterGroupsViewModel(model.FlopGroups.GetEntities<FilterGroup>().NotNull().ToList(), new UndoRedoManager(), (x) => new FilterGroupViewModel(x));
			TurnGroups = new SelectedFilterGroupsViewModel(model.TurnGroups.GetEntities<FilterGroup>().NotNull().ToList(), new UndoRedoManager(), (x) => new FilterGroupViewModel(x));

			RiverGroups = new SelectedFilterGroupsViewModel(model.RiverGroups.GetEntities<FilterGroup>().NotNull().ToList(), new UndoRedoManager(), (x) => new FilterGroupViewModel(x));
		}

		public override ConfigBoardGroups GetModel(ConfigBoardGroups model)
		{
			// Only Ids are saved, so the configuration refers to filter groups and does not store
			// copies of them.
			model.FlopGroups = FlopGroups.GetModel().Select(x => x.Id).ToList();
			model.TurnGroups = TurnGroups.GetModel().Select(x => x.Id).ToList();
			model.RiverGroups = RiverGroups.GetModel().Select(x => x.Id).ToList();
			return model;
		}


		/// <summary>
		/// Neither SetModel nor GetModel touches AvailableGroups, so it is not part of the saved
		/// configuration.
		/// </summary>
		public AvailableFilterGroupsViewModel AvailableGroups
		{
			get { return availableGroups; }
			set
			{
				availableGroups = value;
				RaisePropertyChanged(nameof(AvailableGroups));
			}
		}

		public SelectedFilterGroupsViewModel FlopGroups
		{
			get { return flopGroups; }
			set
			{
				flopGroups = value;
				RaisePropertyChanged(nameof(FlopGroups));
			}
		}

		public SelectedFilterGroupsViewModel TurnGroups
		{
			get { return turnGroups; }
			set
			{
				turnGroups = value;
				RaisePropertyChanged(nameof(TurnGroups));
			}
		}

		public SelectedFilterGroupsViewModel RiverGroups
		{
			get { return riverGroups; }
			set
			{
				riverGroups = value;
				RaisePropertyChanged(nameof(RiverGroups));
			}
		}
	}
}
