/*
 * Keeps two editable lists of weighted ranges for a preflop range export dialog, one used when the
 * format is CardrunnersEV and one for the other formats, and writes edits back into the dialog
 * state. SetModel wraps each list from the state in RangeViewModel items that report weight
 * changes, and it also watches each collection for added or removed items. Any such event calls
 * OnCrevChanged, which copies the list for the current Format into the state and saves
 * ConfigPreflopDiagram.
 */
using System.Linq;
using Common;
using Common.MVVM.ViewModels;
using ZenreVex.Config;
using ZenreVex.Common;
using System.Collections.Generic;
using ZenreVex.DataModel;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using ZenreVex.Poker;

namespace ZenreVex.DataView.Services
{
    public class ExportPreflopRangeDialogViewModel : ViewModelBasic<ExportPreflopRangeDialogState>
    {
        /// <summary>
        /// True only while SetModel runs, so that the Format setter does not write back during that
        /// time.
        /// </summary>
        private bool m_isSettingModel;
        private ObservableCollection<RangeViewModel> m_weightGroups;
        public ObservableCollection<RangeViewModel> WeightGroups
        {
            get { return m_weightGroups; }
            set
            {
                m_weightGroups = value;
                RaisePropertyChanged("WeightGroups");
            }
        }

        private ObservableCollection<RangeViewModel> m_crevWeightGroups;
        public ObservableCollection<RangeViewModel> CrevWeightGroups
        {
            get { return m_crevWeightGroups; }
            set
            {
                m_crevWeightGroups = value;
                RaisePropertyChanged("CrevWeightGroups");
            }
        }
        /// <summary>
        /// The state passed here is not stored; a model is bound only through SetModel.
        /// </summary>
        public ExportPreflopRangeDialogViewModel(ExportPreflopRangeDialogState state)
        {

        }
        public override void ApplyChanges()
        {
        }

        public override void SetModel(ExportPreflopRangeDialogState model)
        {
            m_isSettingModel = true;
            {
                base.Model = model;
                // CreateRangeViewModel attaches the handlers before it returns, so building these
                // lists does not itself trigger a write-back.
                WeightGroups = CreateRangeViewModel(model.WeightGroups);
                CrevWeightGroups = CreateRangeViewModel(model.CrevWeightGroups);
            }
            m_isSettingModel = false;
        }

        private ExportPreflopRangeFormats m_format;
        public ExportPreflopRangeFormats Format
        {
            get { return m_format; }
            set
            {
                // Only a switch to CardrunnersEV writes back. A switch to another format, or
                // setting the same value again, does not, but the change notification is still
                // raised.
                if (m_format != value)
                {
                    m_format = value;
                    if (!m_isSettingModel)
                    {
                        if (value == ExportPreflopRangeFormats.CardrunnersEV)
                        {
                            OnCrevChanged();
                        }
                    }
                }
                RaisePropertyChanged("Format");
            }
        }

        public List<ExportPreflopRangeFormats> AvailableFormats
        {
            get
            {
                return EnumHelper.GetValues<ExportPreflopRangeFormats>().ToList();
            }
        }

        private PreflopRangeHandsCountInfo m_preflopRange;
        public PreflopRangeHandsCountInfo PreflopRange
        {
            get { return m_preflopRange; }
            set
            {
                m_preflopRange = value;
                RaisePropertyChanged("PreflopRange");
            }
        }

        private void OnCrevChanged()
        {
            // If Format is CardrunnersEV, CrevWeightGroups is copied into Model.CrevWeightGroups;
            // otherwise WeightGroups goes to Model.WeightGroups. The other list in the state is
            // left as it was.
            var groups = Format == ExportPreflopRangeFormats.CardrunnersEV ? CrevWeightGroups : WeightGroups;
            var models = groups.Select(x => x.GetModel()).ToList();
            if (Format == ExportPreflopRangeFormats.CardrunnersEV)
                Model.CrevWeightGroups = models;
            else
                Model.WeightGroups = models;
            ApplyChanges();

            // The configuration is saved after every edit, not only when the dialog closes.
            ConfigPreflopDiagram.I.Save();
        }

        private ObservableCollection<RangeViewModel> CreateRangeViewModel(List<Range> weightGroups)
        {
            var result = weightGroups.Select(x =>
            {
                var ret = new RangeViewModel(x, null, null);
                ret.Changed += OnWeightChanged;
                return ret;
            }).ToObservableCollection();
            result.CollectionChanged += OnCollectionChanged;
            return result;
        }

        /// <summary>
        /// Whichever list raised the event, the write-back copies the list that matches the current
        /// Format.
        /// </summary>
        private void OnWeightChanged(RangeViewModel obj)
        {
            OnCrevChanged();
        }

        private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            OnCrevChanged();
        }
    }
    public class ExportPreflopRangeDialogState
    {
        public List<Range> WeightGroups;
        public List<Range> CrevWeightGroups;
        public ExportPreflopRangeFormats Format;
    }
}
