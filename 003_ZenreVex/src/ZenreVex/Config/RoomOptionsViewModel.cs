/*
 * Moves poker-room settings and bet sizing settings between model objects and editable view
 * models. SetModel fills view-model properties from a model, and GetModel writes the edited values
 * back into the model it is given and returns that same model. RoomOptionsViewModel works out
 * capability flags and download links from the room. ConfigBetSizingViewModel wraps the options in
 * a BetSizingListViewModel and refuses to save more than 31. BetSizingListViewModel gives new and
 * pasted options short ids built from those already in the list.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Common;
using Common.ObjectCopier;
using ZenreVex.Common;
using ZenreVex.Common.UndoRedo.Zenmenia;
using ZenreVex.Hud;
using ZenreVex.Model;
using ZenreVex.ParseAndProcess;
using ZenreVex.Poker;

namespace ZenreVex.Config
{
    public partial class RoomOptionsViewModel : ViewModelBase<RoomOptions>
    {
        private Rooms room;
        private string roomName;
        private bool requiresConverter;
        private bool requiresSideSoftware;
        private bool supportsDynamicHUD;
        private List<ExternalSoftwareViewModel> converters;
        private List<ExternalSoftwareViewModel> sideSoftwares;
        private List<int> availableTimeZones;
        private ObservableCollection<PreferedSeatOptionViewModel> seatOptions;
        private string heroName;
        private int timeZoneShiftHours;

        public override void SetModel(RoomOptions model)
        {
            // Dynamic HUD counts as supported when the room has its own injection or at least one
            // integrated side software. A side program is required only when support comes from
            // the latter alone. For example, no injection and one side software gives
            // SupportsDynamicHUD true and RequiresSideSoftware true.
            SupportsDynamicHUD = model.Room.IsOwnInjectionSupported() || model.Room.IntegratedSideSoftwares().Count > 0;
            RequiresSideSoftware = SupportsDynamicHUD && !model.Room.IsOwnInjectionSupported();
            RequiresConverter = !model.Room.IsSupported();

            HeroName = model.HeroName;
            SeatOptions = model.SeatOptions.Select(x => new PreferedSeatOptionViewModel(x, true, null)).ToObservableCollection();

            Room = model.Room;
            RoomName = model.Room.FullName();
            // Links use the Ru variant only when ConfigLanguage is Русский; any other language
            // gets the En variant.
            Converters = model.Room.HhConverters().Select(x => new ExternalSoftwareViewModel(x.Name(), ConfigLanguage.I.Language == Languages.Русский ? x.DownloadLinkRu() : x.DownloadLinkEn())).ToList();
            SideSoftwares = model.Room.IntegratedSideSoftwares().ToList(x => new ExternalSoftwareViewModel(x.ToString(), ConfigLanguage.I.Language == Languages.Русский ? x.DownloadUrlRu() : x.DownloadUrlEn()));
            // A null custom shift falls back to the room's default shift.
            TimeZoneShiftHours = model.CustomTimeZoneShiftHrs ?? TimeShiftHelper.GetDefaultTimeShift(model.Room);
        }

        public override RoomOptions GetModel(RoomOptions model)
        {
            // Blank or whitespace-only names are stored as null; others are trimmed, so "  hero1 "
            // becomes "hero1".
            model.HeroName = string.IsNullOrWhiteSpace(HeroName) ? null : HeroName.Trim();
            model.SeatOptions = SeatOptions.Select(x => x.GetModel()).ToList();
            // The shift is stored only as an override. With a default of 2, choosing 2 stores null
            // and choosing 3 stores 3.
            model.CustomTimeZoneShiftHrs = TimeZoneShiftHours == TimeShiftHelper.GetDefaultTimeShift(model.Room) ? (int?)null : TimeZoneShiftHours;
            return model;
        }

        /// <summary>
        /// These setters raise no change notification, unlike SeatOptions, HeroName and
        /// TimeZoneShiftHours, so their values are set in SetModel before binding reads them.
        /// </summary>
        public Rooms Room
        {
            get { return room; }
            set { room = value; }
        }

        public string RoomName
        {
            get { return roomName; }
            set { roomName = value; }
        }
        
        public bool RequiresConverter
        {
            get { return requiresConverter; }
            set { requiresConverter = value; }
        }

        public bool RequiresSideSoftware
        {
            get { return requiresSideSoftware; }
            set { requiresSideSoftware = value; }
        }

        public bool SupportsDynamicHUD
        {
            get { return supportsDynamicHUD; }
            set { supportsDynamicHUD = value; }
        }

        public List<ExternalSoftwareViewModel> Converters
        {
            get { return converters; }
            set { converters = value; }
        }

        public List<ExternalSoftwareViewModel> SideSoftwares
        {
            get { return sideSoftwares; }
            set { sideSoftwares = value; }
        }

        public List<int> AvailableTimeZones
        {
            get { return availableTimeZones; }
            set { availableTimeZones = value; }
        }

        public ObservableCollection<PreferedSeatOptionViewModel> SeatOptions
        {
            get { return seatOptions; }
            set
            {
                seatOptions = value;
                RaisePropertyChanged("SeatOptions");
            }
        }

        public string HeroName
        {
            get { return heroName; }
            set
            {
                heroName = value;
                RaisePropertyChanged("HeroName");
            }
        }

        public int TimeZoneShiftHours
        {
            get { return timeZoneShiftHours; }
            set
            {
                timeZoneShiftHours = value;
                RaisePropertyChanged("TimeZoneShiftHours");
            }
        }
    }

    public class ConfigBetSizingViewModel : ConfigViewModelBase<ConfigBetSizing>
    {
        private ListViewModel<BetSizingOption, FilterEditor.BetSizingOptionViewModel> betSizingOptions;

        public ConfigBetSizingViewModel(ConfigBetSizing model, bool setModel = true, object parent = null)
            : base(model, setModel, parent)
        {
        }

        public override void SetModel(ConfigBetSizing model)
        {
            // Each SetModel call builds a fresh UndoRedoManager, so undo history is not carried
            // from one load to the next.
            BetSizingOptions = new BetSizingListViewModel(model.BetSizingOptions, new UndoRedoManager());
        }

        public override ConfigBetSizing GetModel(ConfigBetSizing model)
        {
            // With 32 or more items a dialog is shown and the model keeps its previous options,
            // but it is still returned; exactly 31 is saved.
            if (BetSizingOptions.Items.Count > 31)
            {
                Workflow.Get<IMessageDialogService>().ShowOkDialog(Properties.Config.BetSizingsNotMore31);
            }
            else
            {
                model.BetSizingOptions = BetSizingOptions.GetModel();
            }

            return model;
        }

        public ListViewModel<BetSizingOption, FilterEditor.BetSizingOptionViewModel> BetSizingOptions
        {
            get { return betSizingOptions; }
            set
            {
                betSizingOptions = value;
                RaisePropertyChanged("BetSizingOptions");
            }
        }
    }

    public partial class BetSizingListViewModel : ListViewModel<BetSizingOption, FilterEditor.BetSizingOptionViewModel>
    {
        public override BetSizingOption CreateNewItemModel()
        {
            // The id is generated from the short ids now in Items, as pasted items get theirs.
            return new BetSizingOption() { IdShort = Items.Select(x => x.Model.IdShort).ToList().GenerateUniqueShortId() };
        }

        public override void PasteExecute(FilterEditor.BetSizingOptionViewModel source)
        {
            // With no copier the method throws before touching Items.
            var copier = ObjectCopierHelper.GetCopier(typeof(BetSizingOption));
            if (copier == null)
                throw new System.InvalidOperationException(string.Format("Can't get copier for type \"{0}\"", typeof(BetSizingOption)));

            // Select is deferred, so the clones are made one by one as the loop below enumerates
            // them.
            var item = Buffer.GetData<List<BetSizingOption>>().Select(x => copier.Clone(x));
            // Pasted items go right after source, or after the last item when source is null. With
            // source at index 2 and three clipboard items, they land at 3, 4 and 5 in clipboard
            // order.
            var index = source != null ? Items.IndexOf(source) : Items.Count - 1;

            // All inserts run inside one UndoTransaction on the list's UndoRedoManager, which is
            // disposed after the last insert.
            using (var _ = new UndoTransaction(UndoRedoManager, "PasteExecute"))
            {
                foreach (var i in item)
                {
                    // The ids are recomputed on each pass because the previous insert added to
                    // Items, so each pasted item's id is generated with the earlier ones' ids
                    // included.
                    i.IdShort = Items.Select(x => x.Model.IdShort).ToList().GenerateUniqueShortId();

                    index += 1;

                    InsertItem(CreateViewModelInstance(i), index);
                }
            }
        }
    }
}
