/*
 * Pairs an entity with a selection flag. Each actual change of the flag first notifies an optional
 * observer, then raises a property change for bindings.
 */
namespace ZenreVex.Common
{
    using global::Common;

    public class SelectableEntityViewModel<T> : ObservableObject
    {
        private readonly ISelectableEntityViewModelObserver<T> m_observer;

        private T m_entity;
        private bool m_isSelected;

        public T Entity { get { return m_entity; } set { m_entity = value; } }

        public bool IsSelected
        {
            get { return m_isSelected; }
            set
            {
                // Assigning the current value does nothing, so neither the observer nor bindings
                // see repeated values.
                if (m_isSelected != value)
                {
                    m_isSelected = value;

                    if (m_observer != null)
                    {
                        m_observer.OnSelectedChanged(this);
                    }

                    RaisePropertyChanged("IsSelected");
                }
            }
        }

        public SelectableEntityViewModel(T entity, bool isSelected, ISelectableEntityViewModelObserver<T> observer)
        {
            // The flag is set before the observer is stored, so the initial selection is never
            // reported to the observer; storing the observer first would change that.
            IsSelected = isSelected;
            Entity = entity;
            m_observer = observer;
        }

    }
}
