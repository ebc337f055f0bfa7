/*
 * Holds editable copies of the postflop diagram settings, and each property raises a change
 * notification so bound views refresh. SetModel copies a ConfigPostflopDiagram into the
 * properties. It also turns the model's flop, turn and river group id lists into selected-group
 * view models. GetModel writes the flags, font sizes and the three group lists back into a model
 * passed in by the caller. Two reset commands ask for confirmation, then reload either the general
 * options or the groups from a fresh ConfigPostflopDiagram.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Common;
using ZenreVex.Common;
using ZenreVex.Common.UndoRedo.Zenmenia;
using ZenreVex.FilterEditor;
using ZenreVex.Model;
using ZenreVex.Properties;

namespace ZenreVex.Config.Postflop_Diagram
{
    public partial class ConfigPostflopDiagramViewModel : ConfigViewModelBase<ConfigPostflopDiagram>
    {
        /// <summary>
        /// Backing fields for the properties below. Each setter assigns and notifies without
        /// comparing values, so PropertyChanged fires even when the value stays the same.
        /// </summary>
        private bool isVertical;
        private bool showPercents;
        private bool showHandsCount;
        private bool showWeakHandsPercent;
        private bool indicatorsHasEqualSizes;
        private bool divideValuesByWtsd;
        private double handsCountFontSize;
        private double weakHandsPercentFontSize;
        private int minHandsCountToGroup;
        private int maxHandsCountToGroup;
        private int handsPerGroup;
        private AvailableFilterGroupsViewModel availableGroups;
        /// <summary>
        /// SetGroups replaces these three whole rather than editing them in place. Bindings reach
        /// the new instances through the property notifications.
        /// </summary>
        private SelectedFilterGroupsViewModel flopGroups;
        private SelectedFilterGroupsViewModel turnGroups;
        private SelectedFilterGroupsViewModel riverGroups;

        public bool IsVertical
        {
            get => isVertical;
            set
            {
                isVertical = value;
                RaisePropertyChanged(nameof(IsVertical));
            }
        }

        public bool ShowPercents
        {
            get => showPercents;
            set
            {
                showPercents = value;
                RaisePropertyChanged(nameof(ShowPercents));
            }
        }

        public bool ShowHandsCount
        {
            get => showHandsCount;
            set
            {
                showHandsCount = value;
                RaisePropertyChanged(nameof(ShowHandsCount));
            }
        }

        public bool ShowWeakHandsPercent
        {
            get => showWeakHandsPercent;
            set
            {
                showWeakHandsPercent = value;
                RaisePropertyChanged(nameof(ShowWeakHandsPercent));
            }
        }

        public bool IndicatorsHasEqualSizes
        {
            get => indicatorsHasEqualSizes;
            set
            {
                indicatorsHasEqualSizes = value;
                RaisePropertyChanged(nameof(IndicatorsHasEqualSizes));
            }
        }

        public bool DivideValuesByWtsd
        {
            get => divideValuesByWtsd;
            set
            {
                divideValuesByWtsd = value;
                RaisePropertyChanged(nameof(DivideValuesByWtsd));
            }
        }

        public double HandsCountFontSize
        {
            get => handsCountFontSize;
            set
            {
                handsCountFontSize = value;
                RaisePropertyChanged(nameof(HandsCountFontSize));
            }
        }

        public double WeakHandsPercentFontSize
        {
            get => weakHandsPercentFontSize;
            set
            {
                weakHandsPercentFontSize = value;
                RaisePropertyChanged(nameof(WeakHandsPercentFontSize));
            }
        }

        /// <summary>
        /// SetGeneralOptions and GetModel do not touch this value or the two group-count values
        /// below. They change only through their setters.
        /// </summary>
        public int MinHandsCountToGroup
        {
            get => minHandsCountToGroup;
            set
            {
                minHandsCountToGroup = value;
                RaisePropertyChanged(nameof(MinHandsCountToGroup));
            }
        }

        public int MaxHandsCountToGroup
        {
            get => maxHandsCountToGroup;
            set
            {
                maxHandsCountToGroup = value;
                RaisePropertyChanged(nameof(MaxHandsCountToGroup));
            }
        }

        public int HandsPerGroup
        {
            get => handsPerGroup;
            set
            {
                handsPerGroup = value;
                RaisePropertyChanged(nameof(HandsPerGroup));
            }
        }

        public AvailableFilterGroupsViewModel AvailableGroups
        {
            get => availableGroups;
            set
            {
                availableGroups = value;
                RaisePropertyChanged(nameof(AvailableGroups));
            }
        }

        public SelectedFilterGroupsViewModel FlopGroups
        {
            get => flopGroups;
            set
            {
                flopGroups = value;
                RaisePropertyChanged(nameof(FlopGroups));
            }
        }

        public SelectedFilterGroupsViewModel TurnGroups
        {
            get => turnGroups;
            set
            {
                turnGroups = value;
                RaisePropertyChanged(nameof(TurnGroups));
            }
        }

        public SelectedFilterGroupsViewModel RiverGroups
        {
            get => riverGroups;
            set
            {
                riverGroups = value;
                RaisePropertyChanged(nameof(RiverGroups));
            }
        }

        /// <summary>
        /// A new RelayCommand is built on every getter call. Its delegate acts only on a Yes
        /// answer, so No or Cancel leave the current values as they are.
        /// </summary>
        public ICommand ResetToDefaultGeneralOptionsCommand
        {
            get
            {
                return new RelayCommand(delegate
                {
                    // Only the flags and font sizes are reset from a new default config. The group
                    // lists are left unchanged.
                    if (Workflow.Get<IMessageDialogService>().ShowYesNoCancelDialog(Properties.Common.AreYouSure, false) ==
                        MessageBoxResult.Yes)
                        SetGeneralOptions(new ConfigPostflopDiagram());
                });
            }
        }

        public ICommand ResetToDefaultGroupsCommand
        {
            get
            {
                // Resets only the group lists, using the Default() contents of a new config. The
                // general options are kept.
                return new RelayCommand(delegate
                {
                    if (Workflow.Get<IMessageDialogService>().ShowYesNoCancelDialog(Properties.Common.AreYouSure, false) ==
                        MessageBoxResult.Yes)
                        SetGroups(new ConfigPostflopDiagram().Default());
                });
            }
        }

        /// <summary>
        /// Both steps read the same model. General options go first, then each group list is
        /// rebuilt.
        /// </summary>
        public override void SetModel(ConfigPostflopDiagram model)
        {
            SetGeneralOptions(model);
            SetGroups(model);
        }

        /// <summary>
        /// Changes the model passed in and returns that same instance. The groups are flattened to
        /// their ids in list order, so a flop list holding groups with ids 3 and 7 becomes [3, 7].
        /// </summary>
        public override ConfigPostflopDiagram GetModel(ConfigPostflopDiagram model)
        {
            model.IsVertical = IsVertical;
            model.ShowPercents = ShowPercents;
            model.ShowHandsCount = ShowHandsCount;
            model.ShowWeakHandsPercent = ShowWeakHandsPercent;
            model.IndicatorsHasEqualSizes = IndicatorsHasEqualSizes;
            model.DivideValuesByWtsd = DivideValuesByWtsd;
            model.HandsCountFontSize = HandsCountFontSize;
            model.WeakHandsPercentFontSize = WeakHandsPercentFontSize;
            // FlopGroups, TurnGroups and RiverGroups must already be set by SetModel or a reset.
            // Otherwise GetModel is called on null and throws.
            model.FlopGroups = FlopGroups.GetModel().Select(x => x.Id).ToList();
            model.TurnGroups = TurnGroups.GetModel().Select(x => x.Id).ToList();
            model.RiverGroups = RiverGroups.GetModel().Select(x => x.Id).ToList();

            return model;
        }

        /// <summary>
        /// Copies the six flags and two font sizes from the model, and each assignment raises its
        /// own change notification.
        /// </summary>
        private void SetGeneralOptions(ConfigPostflopDiagram model)
        {
            IsVertical = model.IsVertical;
            ShowPercents = model.ShowPercents;
            ShowHandsCount = model.ShowHandsCount;
            ShowWeakHandsPercent = model.ShowWeakHandsPercent;
            IndicatorsHasEqualSizes = model.IndicatorsHasEqualSizes;
            DivideValuesByWtsd = model.DivideValuesByWtsd;
            HandsCountFontSize = model.HandsCountFontSize;
            WeakHandsPercentFontSize = model.WeakHandsPercentFontSize;
        }

        /// <summary>
        /// Turns each id list into FilterGroup entities through GetEntities. Each stage gets its
        /// own UndoRedoManager, so undo history is kept per list and is dropped whenever the groups
        /// are reloaded.
        /// </summary>
        private void SetGroups(ConfigPostflopDiagram model)
        {
            FlopGroups = new SelectedFilterGroupsViewModel(
                model.FlopGroups.GetEntities<FilterGroup>().ToList(), new UndoRedoManager(), null);
            TurnGroups = new SelectedFilterGroupsViewModel(
                model.TurnGroups.GetEntities<FilterGroup>().ToList(), new UndoRedoManager(), null);
            RiverGroups = new SelectedFilterGroupsViewModel(
                model.RiverGroups.GetEntities<FilterGroup>().ToList(), new UndoRedoManager(), null);
        }
    }
}
