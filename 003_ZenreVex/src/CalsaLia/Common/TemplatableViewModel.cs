/*
 * Wraps a model that either points at a stored template or holds its own custom value, and exposes
 * one child view model built from whichever applies. SetModel turns a nonzero TemplateId into a
 * cloned stored template, and otherwise uses the custom value or a new TModel instance. GetModel
 * writes back either the id or the child's model. Once a nonzero template is set, save and delete
 * events for that template type keep Value in step. SetValuesUndoable records the previous state
 * on the undo stack before switching.
 */
using System;
using Common;
using ZenreVex.Common.UndoRedo.Zenmenia;
using ZenreVex.Model;

namespace ZenreVex.Common
{
    public class TemplatableViewModel< TModel, TViewModel > : ViewModelBase< Templatable< TModel > > where TModel : class where TViewModel : ViewModelBase< TModel >
    {
        public UndoRedoManager UndoRedoManager { get; set; }

        public event Action< TViewModel > ValueChanged;

        private readonly Func< TModel, TViewModel > viewModelConstructor;
        private int  templateId;
        private bool subscribeToTemplates;
        private TViewModel _value;

        public TemplatableViewModel(Templatable< TModel > model, Func< TModel, TViewModel > viewModelConstructor, UndoRedoManager undoRedoManager, object parent = null) : base(model, false, parent)
        {
            UndoRedoManager                  = undoRedoManager;
            this.viewModelConstructor = viewModelConstructor;
            SetModel(model);
        }

        public override void SetModel(Templatable< TModel > model)
        {
            if (model == null)
                throw new ArgumentNullException(nameof(model));

            // A TemplateId of 0 means no template, so the custom value path is taken.
            if (model.TemplateId != 0)
            {
                SetTemplate(MultyEntityExtensions.GetEntityOrThrow< Template< TModel > >(model.TemplateId).CloneByProto());
            }
            else
            {
                TModel value = model.CustomValue ?? Activator.CreateInstance< TModel >();
                SetCustomValue(value);
            }
        }

        public override Templatable< TModel > GetModel(Templatable< TModel > model)
        {
            model.TemplateId = templateId;
            // Only the custom case stores a value. With TemplateId 5, for example, the id is kept
            // and CustomValue is written as the default.
            model.CustomValue = templateId == 0 ?
                                    Value?.GetModel() :
                                    default(TModel);
            return model;
        }

        public Templatable< TModel > GetModelOrNull()
        {
            var model = GetModel();
            return model.IsDefault() ? null : model;
        }

        public TViewModel Value
        {
            get { return _value; }
            set
            {
                // Reference comparison, so assigning the same view model again raises no events.
                if (_value == value)
                    return;
                _value = value;
                RaisePropertyChanged(nameof(Value));
                ValueChanged?.Invoke(value);
            }
        }

        public void SetTemplate(Template< TModel > template)
        {
            if (template == null)
            {
                templateId = 0;
                return;
            }

            templateId = template.Id;
            Value = CreateViewModel(template.Value);
            // The flag makes the subscriptions happen once per instance. Each handler checks the
            // current templateId, so it follows later template switches.
            if (template.Id != 0 && !subscribeToTemplates)
            {
                subscribeToTemplates = true;
                global::Common.Workflow.EventAggregator.GetEvent< MultiEntitySaved< Template< TModel > > >().Subscribe(model =>
                {
                    if (templateId == model.Id)
                        Value = CreateViewModel(model.Value.CloneByProto());
                });

                global::Common.Workflow.EventAggregator.GetEvent< MultiEntityDeleted< Template< TModel > > >().Subscribe(model =>
                {
                    // When the template is deleted, its current content is kept as a custom value,
                    // which resets templateId to 0.
                    if (templateId == model.Id)
                        SetCustomValue(Value.GetModel().CloneByProto());
                });
            }
        }

        public void SetCustomValue(TModel value)
        {
            templateId = 0;
            Value      = viewModelConstructor(value);
        }

        public void SetValuesUndoable(TModel customValue, Template< TModel > template)
        {
            if (UndoRedoManager == null)
                throw new InvalidOperationException("UndoRedoManager is null");

            // The pushed action calls this method again with the captured state, so running it
            // restores either the old custom value or the old template looked up by id.
            int    templateIdBuf = templateId;
            TModel value         = default(TModel);
            if (Value != null)
                value = Value.GetModel().CloneByProto();
                
            UndoRedoManager.Push(x => x.SetValuesUndoable(templateIdBuf == 0 ? value : default(TModel), templateIdBuf.GetEntity< Template< TModel > >()), this, "");

            // A non-null customValue takes precedence over template.
            if (customValue != null)
            {
                SetCustomValue(customValue.CloneByProto());
            }
            else
            {
                SetTemplate(template.CloneByProto());                
            }

        }

        /// <summary>
        /// Overridable for the template paths only. SetCustomValue calls the constructor directly.
        /// </summary>
        protected virtual TViewModel CreateViewModel(TModel model) => viewModelConstructor(model);
    }
}
