/*
 * Holds a range's left and right bounds for binding, copying them to and from a Range model. When
 * an undo manager is present, each bound setter first records an operation that restores the
 * previous value. The setter then stores the new value and raises Changed only when the value
 * differs beyond the IsAlmostEqual tolerance. IsDefault tracks whether the bounds match
 * DefaultValue, and the infinity helpers push a bound out to positive or negative infinity.
 */
using System;
using System.Windows.Input;
using Common;
using ZenreVex.Common.UndoRedo.Zenmenia;

namespace ZenreVex.Common
{
    public partial class RangeViewModel : ViewModelBase<Range>
    {
        private readonly IRangeChangedObserver changedObserver;
        private readonly UndoRedoManager managerModelRangeVm;

        public event Action<RangeViewModel> Changed;

        /// <summary>
        /// Writes the fields directly rather than through the setters, so loading a model records
        /// no undo entry and raises neither Changed nor PropertyChanged.
        /// </summary>
        public override void SetModel(Range model)
        {
            left = model.Left;
            right = model.Right;
        }

        /// <summary>
        /// Mutates and returns the instance passed in rather than creating a new Range.
        /// </summary>
        public override Range GetModel(Range model)
        {
            model.Left = Left;
            model.Right = Right;

            return model;
        }

        public Range DefaultValue { get; set; }

        public double Left
        {
            get => left;
            set
            {
                if (managerModelRangeVm != null)
                {
                    // Copies the old value before it is overwritten, because the undo lambda
                    // closes over this copy and must restore the prior bound rather than the new
                    // one.
                    double buf = left;
                    managerModelRangeVm.Push(new UndoRedoOperation<RangeViewModel>(x => x.Left = buf), this, "");
                }

                // The comparison has to happen before assignment, since afterwards left already
                // equals value.
                bool isChanged = !left.IsAlmostEqual(value);
                left = value;

                if (isChanged)
                    Changed?.Invoke(this);

                RaisePropertyChanged(nameof(Left));
            }
        }

        public double Right
        {
            get => right;
            set
            {
                double buf = right;
                
                if (managerModelRangeVm != null)
                    managerModelRangeVm.Push(new UndoRedoOperation<RangeViewModel>(x => x.Right = buf), this, "");

                bool isChanged = !right.IsAlmostEqual(value);
                right = value;
                // Unlike Left, PropertyChanged is raised here before Changed.
                RaisePropertyChanged(nameof(Right));
                if (isChanged)
                {
                    Changed?.Invoke(this);
                }
            }
        }
        
        public ICommand SetRightInfinityCommand { get; set; }
        public ICommand SetLeftInfinityCommand { get; set; }
        
        public bool IsRightInfinityPossible
        {
            get => isRightInfinityPossible;
            set
            {
                isRightInfinityPossible = value;
                RaisePropertyChanged(nameof(IsRightInfinityPossible));
            }
        }
        
        public bool IsLeftInfinityPossible
        {
            get => isLeftInfinityPossible;
            set
            {
                isLeftInfinityPossible = value;
                RaisePropertyChanged(nameof(IsLeftInfinityPossible));
            }
        }

        public bool IsDefault
        {
            get => isDefault;
            set
            {
                isDefault = value;
                RaisePropertyChanged(nameof(IsDefault));
            }
        }

        /// <summary>
        /// Compares with tolerance rather than ==, so bounds that differ only by rounding still
        /// count as equal.
        /// </summary>
        public bool Equals(Range range)
        {
            return Left.IsAlmostEqual(range.Left) && Right.IsAlmostEqual(range.Right);
        }

        private void OnIsDefaultChanged()
        {
            // Flips IsDefault only when it disagrees; e.g. with DefaultValue 0..10 and bounds
            // 0..10, a false IsDefault becomes true.
            if (IsDefault != Equals(DefaultValue))
                IsDefault = !IsDefault;
        }
        
        private void SetRightToInfinity()
        {
            Right = Double.PositiveInfinity;
        }
        
        private bool CanSetRightToInfinity()
        {
            // Keeps the command disabled once Right already holds positive infinity.
            return !double.IsPositiveInfinity(Right);
        }
        
        private void SetLeftToInfinity()
        {
            Left = Double.NegativeInfinity;
        }
        
        private bool CanSetLeftToInfinity()
        {
            return !double.IsNegativeInfinity(Left);
        }

        private void OnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            OnIsDefaultChanged();

            changedObserver?.OnRangeChanged(GetModel());
        }

        private double left, right;

        private bool isDefault;

        private bool isRightInfinityPossible;
        private bool isLeftInfinityPossible;

    }
}
