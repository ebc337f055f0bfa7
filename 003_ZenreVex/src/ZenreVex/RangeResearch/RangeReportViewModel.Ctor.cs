using System.Collections.Generic;
using System.Linq;
using Common;
using ZenreVex.Common;
using ZenreVex.Config;
using ZenreVex.Model;
using ZenreVex.Poker;
using Common.CompositeEvents;

namespace ZenreVex.RangeResearch
{
	public partial class RangeReportViewModel
	{
		/// <summary>
		/// The report's editor: the choices of its comboboxes, kept up to date with the configs and entities they
		/// come from; every change of the report's conditions is saved at once.
		/// </summary>
		public RangeReportViewModel(RangeReport model) : base(model)
		{
			AvailableRooms = new List<Rooms> { Rooms.Unrecognized }.Concat(RoomsHelper.AllRooms).ToList();
			AvailableGameTypes = ConfigGameTypes.I.GameTypes;
			PrepareColorMarkers();
			PreparePopupProfiles();
			PrepareAliases();

			var events = Workflow.EventAggregator;
			events.GetEvent<SingletonChanged<ConfigColorMarkers>>().Subscribe(OnColorMarkerConfigReloaded);
			events.GetEvent<SingletonChanged<ConfigGameTypes>>().Subscribe(OnGameTypeConfigReloaded);
			events.GetEvent<MultiEntityCreated<PopupProfile>>().Subscribe(OnPopupProfileCreatedOrDeleted);
			events.GetEvent<MultiEntityDeleted<PopupProfile>>().Subscribe(OnPopupProfileDeleted);
			events.GetEvent<MultiEntitySaved<PopupProfile>>().Subscribe(OnPopupProfileEdited);
			events.GetEvent<MultiEntityCreated<PlayerAlias>>().Subscribe(OnAliasesAdded);
			events.GetEvent<MultiEntityDeleted<PlayerAlias>>().Subscribe(OnAliasesRemoved);
			events.GetEvent<MultiEntitySaved<PlayerAlias>>().Subscribe(OnAliasesEdited);

			PropertyChanged += PropertyChangedHandler;
			BaseStatsRange.Changed += BaseStatsChanged;
			Expression.PropertyChanged += ExpressionChanged;
		}
	}
}
