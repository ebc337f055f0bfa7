namespace Common
{
    /// <summary>
    /// View model of a model of type T: SetModel copies the model into the view model,
    /// GetModel writes the view model's state back into a model.
    /// </summary>
    public class ViewModelBase<T> : ViewModelBase
    {
        public ViewModelBase()
        {
        }

        public ViewModelBase(object parent)
        {
            Parent = parent;
        }

        public ViewModelBase(T model, bool setModel = true, object parent = null)
        {
            Model = model;
            Parent = parent;
            if (setModel)
                SetModel(model);
        }

        public T Model { get; set; }

        public virtual void SetModel(T model)
        {
            Model = model;
        }

        public virtual T GetModel(T model)
        {
            return model;
        }

        public T GetModel()
        {
            return GetModel(Model);
        }

        public override object GetModelBase()
        {
            return GetModel();
        }
    }
}
