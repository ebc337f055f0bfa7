/*
 * Holds the editable settings of a mass-clone dialog and converts them to and from a
 * MassCloneDialogResult. SetModel copies the model's values into change-notifying properties and
 * wraps positions and the stack range in their own view models. GetModel writes everything back
 * into a given model. Two commands create or clear the custom filter through the filter editor
 * service. The IDataErrorInfo members check the naming rules and the filter choice while cloning
 * by custom filter is on.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Input;
using Common;
using ZenreVex.Common;
using ZenreVex.Model;
using ZenreVex.Poker;
using Range = ZenreVex.Common.Range;

namespace ZenreVex.PopupHudEditor
{
    public class MassCloneDialogViewModel : ViewModelBase<MassCloneDialogResult>, IDataErrorInfo
    {
        public List<int> FiltersToClone { get; set; }

        public MassCloneDialogViewModel(List<int> filtersToClone, MassCloneDialogResult initialDialogResult) : base(initialDialogResult)
        {
            FiltersToClone = filtersToClone;
            // Opens the filter editor on a fresh Filter. A null return, as when the editor is
            // dismissed, leaves any current CustomFilter in place.
            CreateCustomFilterCommand = new RelayCommand(() =>
            {
                var filter = Workflow.Get<IMultiEntityEditorService<Filter>>().ShowEditorDialog(new Filter());
                if (filter != null)
                {
                    CustomFilter = filter;
                }
            });
            // The remove command can run only while a filter is set.
            RemoveCustomFilterCommand = new RelayCommand(() => CustomFilter = null, () => CustomFilter != null);
        }


        public override void SetModel(MassCloneDialogResult model)
        {
            CloneByParameters = model.CloneByParameters;
            // The positions and the stack range are held as nested view models, and GetModel
            // converts each one back through the wrapper's own GetModel.
            PlayerPosition = new PositionsDialogViewModel(model.PlayerPosition);
            VillainPosition = new PositionsDialogViewModel(model.VillainPosition);
            EffStackRange = new RangeViewModel(model.EffStackOnFirstActionRange);
            IsStacksizeInBB = model.IsStacksizeInBB;
            // The M flag is derived as the opposite of the BB flag, so each unit choice has its
            // own bindable value. GetModel stores only IsStacksizeInBB.
            IsStacksizeInM = !model.IsStacksizeInBB;
            IsStacksizeAmongVpiped = model.IsEffStackAmongVpiped;
            ApplyDisplayConditions = model.ApplyDisplayConditions;
            CloneByCustomFilter = model.CloneByCustomFilter;
            Prefix = model.Prefix;
            Suffix = model.Suffix;
            SubstringToReplace = model.SubstringToReplace;
            ReplaceStringValue = model.ReplaceStringValue;
            CustomFilter = model.CustomFilter;
        }

        /// <summary>
        /// Writes every edited value into the passed model and returns that same instance, so the
        /// caller's object is changed in place.
        /// </summary>
        public override MassCloneDialogResult GetModel(MassCloneDialogResult model)
        {
            model.CloneByParameters = CloneByParameters;
            model.PlayerPosition = PlayerPosition.GetModel();
            model.VillainPosition = VillainPosition.GetModel();
            model.EffStackOnFirstActionRange = EffStackRange.GetModel();
            model.IsStacksizeInBB = IsStacksizeInBB;
            model.IsEffStackAmongVpiped = IsStacksizeAmongVpiped;
            model.ApplyDisplayConditions = ApplyDisplayConditions;

            model.CloneByCustomFilter = CloneByCustomFilter;
            model.Prefix = Prefix;
            model.Suffix = Suffix;
            model.SubstringToReplace = SubstringToReplace;
            model.ReplaceStringValue = ReplaceStringValue;
            model.CustomFilter = CustomFilter;
            return model;
        }

        /// <summary>
        /// Starts true, but SetModel replaces it with the model's value.
        /// </summary>
        private bool cloneByParameters = true;
        public bool CloneByParameters
        {
            get { return cloneByParameters; }
            set { cloneByParameters = value; RaisePropertyChanged(nameof(CloneByParameters)); }
        }

        private PositionsDialogViewModel playerPosition;
        public PositionsDialogViewModel PlayerPosition
        {
            get { return playerPosition; }
            set { playerPosition = value; RaisePropertyChanged(nameof(PlayerPosition)); }
        }

        private PositionsDialogViewModel villainPosition;
        public PositionsDialogViewModel VillainPosition
        {
            get { return villainPosition; }
            set { villainPosition = value; RaisePropertyChanged(nameof(VillainPosition)); }
        }

        private RangeViewModel effStackRange;
        public RangeViewModel EffStackRange
        {
            get { return effStackRange; }
            set { effStackRange = value; RaisePropertyChanged(nameof(EffStackRange)); }
        }

        private bool isStacksizeInBB;
        public bool IsStacksizeInBB
        {
            get { return isStacksizeInBB; }
            set { isStacksizeInBB = value; RaisePropertyChanged(nameof(IsStacksizeInBB)); }
        }

        private bool isStacksizeInM;
        public bool IsStacksizeInM
        {
            get { return isStacksizeInM; }
            set { isStacksizeInM = value; RaisePropertyChanged(nameof(IsStacksizeInM)); }
        }

        private bool isStacksizeAmongVpiped;
        public bool IsStacksizeAmongVpiped
        {
            get { return isStacksizeAmongVpiped; }
            set { isStacksizeAmongVpiped = value; RaisePropertyChanged(nameof(IsStacksizeAmongVpiped)); }
        }
        

        #region Display condition

        private bool applyDisplayConditions;

        public bool ApplyDisplayConditions
        {
            get { return applyDisplayConditions; }
            set { applyDisplayConditions = value; RaisePropertyChanged(nameof(ApplyDisplayConditions)); }
        }
        
        #endregion

        #region Custom filter

        private bool cloneByCustomFilter;
        public bool CloneByCustomFilter
        {
            get { return cloneByCustomFilter; }
            set { cloneByCustomFilter = value; RaisePropertyChanged(nameof(CloneByCustomFilter)); }
        }


        private Filter customFilter;
        public Filter CustomFilter
        {
            get { return customFilter; }
            set { customFilter = value; RaisePropertyChanged(nameof(CustomFilter)); }
        }

        private string suffix;
        public string Suffix
        {
            get { return suffix; }
            set { suffix = value; RaisePropertyChanged(nameof(Suffix)); }
        }

        private string prefix;
        public string Prefix
        {
            get { return prefix; }
            set { prefix = value; RaisePropertyChanged(nameof(Prefix)); }
        }

        private string substringToReplace;
        public string SubstringToReplace
        {
            get { return substringToReplace; }
            set { substringToReplace = value; RaisePropertyChanged(nameof(SubstringToReplace)); }
        }

        private string replaceStringValue;
        public string ReplaceStringValue
        {
            get { return replaceStringValue; }
            set { replaceStringValue = value; RaisePropertyChanged(nameof(ReplaceStringValue)); }
        }
        /// <summary>
        /// While custom-filter cloning is on, every column gets the same message, the whole-form
        /// Error text. Otherwise no column reports an error.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                if (CloneByCustomFilter)
                {
                    return Error;
                }
                return null;
            }
        }

        /// <summary>
        /// Reports problems only when cloning by custom filter is on. A valid setup needs a naming
        /// rule, which is a non-blank prefix or suffix, or else both a substring and its
        /// replacement. The filter is checked only after the naming rule passes. For example,
        /// Prefix "Copy " with no filter yields SelectFilterTemplate, and four blank name fields
        /// yield WrongNamingRules.
        /// </summary>
        public string Error
        {
            get
            {
                if (CloneByCustomFilter)
                {
                    // A prefix or suffix alone is a complete naming rule, so the substring fields
                    // are not checked in that case.
                    if (!string.IsNullOrWhiteSpace(Prefix) || !string.IsNullOrWhiteSpace(Suffix))
                    {
                        if (CustomFilter is null) return Properties.PopupHudEditor.SelectFilterTemplate;
                        return null;
                    }
                    // Without a prefix or suffix, both replace fields are needed. For example,
                    // SubstringToReplace "BB" with a blank ReplaceStringValue falls through to
                    // WrongNamingRules.
                    if (string.IsNullOrWhiteSpace(SubstringToReplace)) return Properties.PopupHudEditor.WrongNamingRules;
                    if (!string.IsNullOrWhiteSpace(ReplaceStringValue))
                    {
                        if (CustomFilter is null) return Properties.PopupHudEditor.SelectFilterTemplate;
                        return null;
                    }
                    return Properties.PopupHudEditor.WrongNamingRules;
                }
                return null;
            }
        }
#endregion

        public ICommand CreateCustomFilterCommand { get; set; }
        public ICommand RemoveCustomFilterCommand { get; set; }
    }
}
