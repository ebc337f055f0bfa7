namespace Common.MVVM.ViewModels
{
    /// <summary>
    /// View model over a model it edits in place; ApplyChanges writes the edits back.
    /// </summary>
    public abstract class ViewModelBasic<T> : ObservableObject
    {
        public T Model { get; set; }

        public virtual void SetModel(T model)
        {
            Model = model;
        }

        public abstract void ApplyChanges();
    }
}
