namespace Common
{
    /// <summary>
    /// Untyped face of <see cref="ViewModelBase{T}"/>: the model it edits and the view model holding it.
    /// </summary>
    public abstract class ViewModelBase : ObservableObject, IHasParent
    {
        public object Parent { get; set; }

        public abstract object GetModelBase();
    }
}
