/*
 * Bridges ConfigRooms and its editor: SetModel wraps the room entries in a list view model, and
 * GetModel writes that list's entries back into the model.
 */
using Common;
using ZenreVex.Common;
using ZenreVex.Poker;

namespace ZenreVex.Config
{
    public class ConfigRoomsViewModel : ConfigViewModelBase<ConfigRooms>
    {
        public ConfigRoomsViewModel(ConfigRooms model, bool setModel = true, object parent = null) : base(model, setModel, parent)
        {
        }

        public override void SetModel(ConfigRooms model)
        {
            // Entries are shown in descending order by RoomsPriorityComparer, not in stored order.
            RoomsOptions = new RoomsOptionsListViewModel(model.RoomsOptions.SortByDesc(x => x.Room, new RoomsPriorityComparer()));
        }

        public override ConfigRooms GetModel(ConfigRooms model)
        {
            model.RoomsOptions = RoomsOptions.GetModel();

            return model;
        }

        private RoomsOptionsListViewModel roomsOptions;

        public RoomsOptionsListViewModel RoomsOptions
        {
            get { return roomsOptions; }
            set
            {
                roomsOptions = value;
                // Notifies bindings so the view picks up a replaced list.
                RaisePropertyChanged("RoomsOptions");
            }
        }
    }
}
