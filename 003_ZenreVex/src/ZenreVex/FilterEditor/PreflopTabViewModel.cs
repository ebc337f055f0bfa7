/*
 * Backs a preflop tab of a filter editor by wrapping a Filter's hand options and preflop range in
 * two child view models. SetModel builds those children and subscribes RecalcIsDefault to their
 * change events, so IsDefault stays true only while both are at their default or full state.
 * GetModel writes the children's state back into the given filter. Setting IsSelected to true
 * raises Selected, so a container can react when this tab is chosen.
 */
using System;
using System.Linq;
using System.Threading;
using Common;
using ZenreVex.Common;
using ZenreVex.Common.UndoRedo.Zenmenia;
using ZenreVex.Model;

namespace ZenreVex.FilterEditor
{
    public class PreflopTabViewModel : ViewModelBase<Filter>, ISelectable
    {
        #region Private
        //actions
        private Action<PreflopTabViewModel> m_selectedChanged;
        private UndoRedoManager m_undoRedoManager;
        private bool m_isSelected;
        private HandDetailsViewModel m_handDetails;
        private PreflopRangeDialogViewModel m_preflopRange;
        private bool m_isDefault;
        #endregion
        #region Events

        //Events
        public event Action<PreflopTabViewModel> Selected
        {
            // Compare-exchange loop: it combines the handler into a snapshot and retries until the
            // field still held that snapshot, so concurrent subscribers never overwrite each
            // other.
            add
            {
                Action<PreflopTabViewModel> val = this.m_selectedChanged;
                Action<PreflopTabViewModel> a;
                do
                {
                    a = val;
                    Action<PreflopTabViewModel> value2 = (Action<PreflopTabViewModel>)Delegate.Combine((Delegate)a, (Delegate)value);
                    val = Interlocked.CompareExchange(ref this.m_selectedChanged, value2, a);
                }
                while ((object)val != (object)a);
            }
            // Same retry loop as add, so concurrent removals and additions are not lost.
            remove
            {
                Action<PreflopTabViewModel> val = this.m_selectedChanged;
                Action<PreflopTabViewModel> a;
                do
                {
                    a = val;
                    Action<PreflopTabViewModel> value2 = (Action<PreflopTabViewModel>)Delegate.Remove((Delegate)a, (Delegate)value);
                    val = Interlocked.CompareExchange(ref this.m_selectedChanged, value2, a);
                }
                while ((object)val != (object)a);
            }
        }
        #endregion
        #region Properties
        public UndoRedoManager UndoRedoManager
        {
            get { return m_undoRedoManager; }
            set { m_undoRedoManager = value; }
        }

        public bool IsSelected
        {
            get { return m_isSelected; }
            set
            {
                if (m_isSelected != value)
                {
                    m_isSelected = value;
                    // Selected fires only on a false-to-true change; deselecting or reassigning
                    // the same value does not fire it, yet PropertyChanged is raised in every
                    // case.
                    if(value == true) m_selectedChanged(this);
                }
                RaisePropertyChanged("IsSelected");
            }
        }

        public HandDetailsViewModel HandDetails
        {
            get { return m_handDetails; }
            set
            {
                m_handDetails = value;
                RaisePropertyChanged("HandDetails");
            }
        }

        public PreflopRangeDialogViewModel PreflopRange
        {
            get { return m_preflopRange; }
            set
            {
                m_preflopRange = value;
                RaisePropertyChanged("PreflopRange");
            }
        }



        public bool IsDefault
        {
            get { return m_isDefault; }
            set
            {
                m_isDefault = value;
                RaisePropertyChanged("IsDefault");
            }
        }
        #endregion
        #region Methods
        #region Private
        private void RecalcIsDefault()
        {
            // Needs HandDetails and PreflopRange to be set already, so it runs from SetModel and
            // from the children's change events.
            IsDefault = HandDetails.IsDefault && PreflopRange.IsFullPreflopRange;
        }
        #endregion
        #region Public

        #region Constructors
        public PreflopTabViewModel(Filter model, bool setModel = true, object parent = null) : base(model, setModel, parent)
        {
            // A no-op handler keeps m_selectedChanged non-null, so IsSelected can invoke it
            // without a null check even when nobody has subscribed.
            m_selectedChanged = a=> {};
        }
        #endregion
        #region OverridenMethods
        public override void SetModel(Filter model)
        {
            HandDetails = new HandDetailsViewModel(model.HandOptions, true);
            // Each SetModel call creates new children, so the subscriptions go to the new
            // instances.
            HandDetails.IsDefaultChanged += RecalcIsDefault;
            PreflopRange = new PreflopRangeDialogViewModel(model.HandStregth.PreflopRange, null);
            PreflopRange.IsFullChanged += RecalcIsDefault;

            // Computes IsDefault once for the newly built children instead of waiting for their
            // first change event.
            RecalcIsDefault();
        }

        public override Filter GetModel(Filter model)
        {
            model.HandOptions = HandDetails.GetModel();
            model.HandStregth.PreflopRange = PreflopRange.GetModel();
            // Derived flag: true only when every entry of the range is true, so a single false
            // entry makes it false, and an empty range gives true.
            model.HandStregth.IsFullPreflopRange = model.HandStregth.PreflopRange.All(x => x);

            return model;
        }
        #endregion
        #endregion
        #endregion
    }
}
