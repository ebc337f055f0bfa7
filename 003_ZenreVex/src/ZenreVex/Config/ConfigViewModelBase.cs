/*
 * Base view model for editing a configuration singleton. It keeps a cloned baseline of the model
 * and compares the live model against it to decide whether a save is needed. It can also replace
 * the model with defaults after the user confirms.
 */
using Common;
using Common.CompositeEvents;
using ZenreVex.Common;
using ZenreVex.Properties;
using KellermanSoftware.CompareNetObjects;
using System;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Input;

namespace ZenreVex.Config
{
    public abstract class ConfigViewModelBase<T> : ViewModelBase<T> where T : SingleFileObject<T>, ICloneable<T>, new()
    {
        protected T InitialModel;

        
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected ConfigViewModelBase(T model, bool setModel = true, object parent = null) : base(model, setModel, parent)
        {
            InitialModel = model.Clone();
            // The baseline is a clone, so edits to the live model do not alter it. Each
            // SingletonChanged event for T moves the baseline to a copy of the published value.
            Workflow.EventAggregator.GetEvent<SingletonChanged<T>>().Subscribe(x => InitialModel = x.Clone());
        }

        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool SaveIfChanged()
        {
            var m = GetModel();
            // Saves only when CompareHelper finds a difference; the result tells callers whether a
            // write happened.
            if (!CompareIfChanged().AreEqual)
            {
                m.Save();
                return true;
            }

            return false;
        }

        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ComparisonResult CompareIfChanged()
        {
            var m = GetModel();
            var compResult = CompareHelper.Compare(InitialModel, m);
            return compResult;
        }

        
        public ICommand ResetToDefaultCommand
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => new RelayCommand(ResetToDefaultExecute);
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ResetToDefaultExecute()
        {
            // Only a Yes answer resets; No and Cancel leave the model as it is.
            if (Workflow.Get<IMessageDialogService>().ShowYesNoCancelDialog(Properties.Common.AreYouSure,
                false) == MessageBoxResult.Yes)
            {
                ResetToDefault();
            }
        }

        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ResetToDefault()
        {
            // Tests the runtime type of the baseline: types implementing IHasDefault supply their
            // own defaults, and others fall back to a new T.
            if (InitialModel is IHasDefault<T>)
            {
                SetModel(InitialModel.Cast<IHasDefault<T>>().Default());
            }
            else
            {
                SetModel(new T());
            }
        }
    }
}
