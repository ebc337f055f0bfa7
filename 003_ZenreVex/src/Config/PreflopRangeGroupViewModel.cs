/*
 * Wraps a PreflopRangeGroup for editing: a name plus a 169-slot boolean range. SetModel copies the
 * model in and substitutes an all-false array when the model has none. GetModel writes back and
 * stores null instead of an array with no true slot. EditRangeExecute opens a modal range dialog
 * on the current array and replaces PreflopRange only when a result comes back. The setters notify
 * without comparing old and new values.
 */
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Input;
using Common;
using ZenreVex.FilterEditor;
using ZenreVex.Model;
using ZenreVex.PopupHudEditor;

namespace ZenreVex.Config
{
    public class PreflopRangeGroupViewModel : ViewModelBase<PreflopRangeGroup>
    {
        #region Private Data Members

        private bool[] preflopRange;
        private string name;
        private bool isNameInEditMode;

        #endregion
        
        #region Constructors

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PreflopRangeGroupViewModel()
            : base((object)null)
        {
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public PreflopRangeGroupViewModel(PreflopRangeGroup model, bool setModel = true, object parent = null)
            : base(model, setModel, parent)
        {
        }

        #endregion

        #region Public

        #region Methods

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SetModel(PreflopRangeGroup model)
        {
            // Bound code can index the array without null checks even when the model stored no
            // range.
            PreflopRange = model.PreflopRange ?? new bool[169];
            Name = model.Name;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override PreflopRangeGroup GetModel(PreflopRangeGroup model)
        {
            model.Name = Name;
            // Example: a group with all 169 slots false is saved with a null PreflopRange.
            // Reloading it yields a fresh all-false array, so null and all-false are treated as
            // the same range.
            model.PreflopRange = PreflopRange.Any(x => x) ? PreflopRange : null;
            return model;
        }

        #endregion

        #region Properties

        public bool[] PreflopRange
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            { return preflopRange; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                preflopRange = value;
                RaisePropertyChanged(nameof(PreflopRange));
            }
        }

        public string Name
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            { return name; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                name = value;
                RaisePropertyChanged(nameof(Name));
            }
        }

        public bool IsNameInEditMode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            { return isNameInEditMode; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                isNameInEditMode = value;
                RaisePropertyChanged(nameof(IsNameInEditMode));
            }
        }

        #endregion

        #region Commands

        /// <summary>
        /// Creates a new RelayCommand on each read; callers such as the list's add action invoke it
        /// directly.
        /// </summary>
        public ICommand EditRangeCommand
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return new RelayCommand(EditRangeExecute); }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void EditRangeExecute()
        {
            PreflopRangeDialogViewModel vm;
            bool[] result;

            // The dialog receives the current array; the second argument is passed as null.
            vm = new PreflopRangeDialogViewModel(PreflopRange, null);

            // The callback passes the dialog window through the two MovingHelper mouse-moving
            // helpers.
            result = new DialogService().ShowOkCancelDialog<bool[]>(vm, new PreflopRangeDialogView { DataContext = vm },
                x => MovingHelper.ToMoveWindowByLeftMouse(MovingHelper.ToMoveByRightMouse(x, true), false));

            // A null result leaves the existing range untouched.
            if (result != null)
                PreflopRange = result;
        }

        #endregion

        #endregion
    }
}
