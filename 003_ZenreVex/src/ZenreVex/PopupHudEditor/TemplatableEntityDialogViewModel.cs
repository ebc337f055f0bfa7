/*
 * Drives a dialog in which the user either edits a custom entity or picks a saved template of the
 * same type T. Edits and choices are passed to DialogObserver, always as CloneByProto copies.
 * Templates are created through Factory, deleted through Repository, and shown in the Templates
 * list. SelectedObject holds either the custom entity's view model or a TemplateViewModel, and
 * ApplySelectionCommand branches on which one it is. The command properties stay null until
 * InitializeCommands runs, and Templates must be set before a template is selected, saved or
 * deleted.
 */
using ZenreVex.Common;
using Common;
using System;
using System.Linq;
using System.Windows.Input;
using ZenreVex.Model;

namespace ZenreVex.PopupHudEditor
{
    /// <summary>
    /// Represents view model for entity that can have at the same time 
    /// entity and template and can change them back and forth
    /// </summary>
    /// <typeparam name="T">Is of generic type T</typeparam>
    /// <typeparam name="TViewModel">Is of generic type TViewModel</typeparam>
    public partial class TemplatableEntityDialogViewModel<T, TViewModel> : ObservableObject, IMouseClickOnItemObserver where TViewModel : ViewModelBase<T>, IHasChangedEvent<TViewModel>
    {
        /// <summary>
        /// Receives every applied custom entity or template.
        /// </summary>
        public readonly ITemplatedEntityDialogObserver<T> DialogObserver;
        /// <summary>
        /// True only while DeleteTemplateCommand is removing a template.
        /// </summary>
        protected bool IsDeleting;

        protected readonly Factory<Model.Template<T>> Factory;

        public Repository<Model.Template<T>> Repository;

        TViewModel customEntity;

        /// <summary>
        /// Wraps a raw T in its view model; it is also handed to each new TemplateViewModel.
        /// </summary>
        private readonly Func<T, TViewModel> viewModelCreator;

        public TViewModel CustomEntity
        {
            get
            {
                return customEntity;
            }
            set
            {
                // Assigning the same instance does nothing; a different instance gets
                // OnCustomEntityChanged subscribed and raises the notification.
                bool changed = customEntity != value;
                customEntity = value;
                if (changed)
                {
                    customEntity.Changed += OnCustomEntityChanged;
                    RaisePropertyChanged("CustomEntity");
                }
            }
        }
        ListViewModel<Model.Template<T>, TemplateViewModel<T, TViewModel>> templates;
        public ListViewModel<Model.Template<T>, TemplateViewModel<T, TViewModel>> Templates
        {
            get
            {
                return templates;
            }
            set
            {
                templates = value;
                RaisePropertyChanged("Templates");
            }
        }
        object selectedObject;
        /// <summary>
        /// ApplySelectionCommand acts only when this is a TemplateViewModel or a TViewModel.
        /// </summary>
        public object SelectedObject
        {
            get
            {
                return selectedObject;
            }
            set
            {
                selectedObject = value;
                RaisePropertyChanged("SelectedObject");
            }
        }
        bool isExpanded;
        public bool IsExpanded
        {
            get
            {
                return isExpanded;
            }
            set
            {
                isExpanded = value;
                RaisePropertyChanged("IsExpanded");
            }
        }


        ICommand saveToTemplatesCommand;
        public ICommand SaveToTemplatesCommand
        {
            get
            {
                return saveToTemplatesCommand;
            }
            set
            {
                saveToTemplatesCommand = value;
            }
        }

        ICommand closeCommand;
        public ICommand CloseCommand
        {
            get
            {
                return closeCommand;
            }
            set
            {
                closeCommand = value;
            }
        }

        RelayCommand<TemplateViewModel<T, TViewModel>> deleteTemplateCommand;
        public RelayCommand<TemplateViewModel<T, TViewModel>> DeleteTemplateCommand
        {
            get
            {
                return deleteTemplateCommand;
            }
            set
            {
                deleteTemplateCommand = value;
            }
        }

        ICommand applySelectionCommand;
        public ICommand ApplySelectionCommand
        {
            get
            {
                return applySelectionCommand;
            }
            set
            {
                applySelectionCommand = value;
            }
        }

        /// <summary>
        /// Every edit of the custom entity is applied immediately, and the selection moves back to
        /// the custom entity.
        /// </summary>
        private void OnCustomEntityChanged(TViewModel obj)
        {
            DialogObserver.OnApplyCustomEntityExecute(obj.GetModel().CloneByProto());
            SelectedObject = CustomEntity;
        }

        #region Constructors
        private void InitializeCommands()
        {
            SaveToTemplatesCommand = new RelayCommand(OnSaveToTemplatesExecute);
            ApplySelectionCommand = new RelayCommand(() =>
            {
                // Any other value, including null, makes the command do nothing.
                if (SelectedObject is TemplateViewModel<T, TViewModel>)
                {
                    DialogObserver.OnApplyTemplateExecute(((TemplateViewModel<T, TViewModel>)SelectedObject).GetModel().CloneByProto());
                }
                else if (SelectedObject is TViewModel)
                {
                    DialogObserver.OnApplyCustomEntityExecute(((TViewModel)SelectedObject).GetModel().CloneByProto());
                }
            });
            DeleteTemplateCommand = new RelayCommand<TemplateViewModel<T, TViewModel>>(templateVm =>
            {
                IsDeleting = true;
                // The repository delete runs before the list removal, so if deletion throws, the
                // item stays in the list.
                var model = templateVm.GetModel();

                Repository.RemoveAndDeleteObject(model);
                Templates.RemoveItem(templateVm);

                IsDeleting = false;
            });
            CloseCommand = new RelayCommand(() =>
            {
                // Close only collapses the dialog; nothing is applied or saved.
                IsExpanded = false;
            });
        }
        #endregion
        #region Methods
        protected void OnSaveToTemplatesExecute()
        {
            Model.Template<T> model;
            // The template is built from CloneByProto of the custom entity's model, not from the
            // model itself.
            model = new Model.Template<T>(CustomEntity.GetModel().CloneByProto());
            Factory.CreateObject(model, "new name");
            var templateVm = new TemplateViewModel<T, TViewModel>(model, viewModelCreator)
            {
                IsInEditMode = true
            };

            // The new template goes to the top of the list and opens in edit mode.
            Templates.InsertItem(templateVm, 0);
        }

        /// <summary>
        /// Returns this so calls can be chained; a null object leaves the state unchanged.
        /// </summary>
        public TemplatableEntityDialogViewModel<T, TViewModel> SetSelectedObject(object obj)
        {
            if (obj != null)
            {
                if (obj is T)
                {
                    CustomEntity = viewModelCreator((T)obj);
                    SelectedObject = CustomEntity;
                }
                else if (obj is Model.Template<T>)
                {
                    // The template's Value becomes the custom entity, but the selection goes to
                    // the list item with the same Id. SelectedItem becomes null if no Id matches,
                    // and SelectedObject is left as it was.
                    CustomEntity = viewModelCreator(((Model.Template<T>)obj).Value);
                    Templates.SelectedItem = Templates.Items.FirstOrDefault(x => x.Model.Id == ((Model.Template<T>)obj).Id);
                }
                else
                {
                    // Any other type is rejected, for example a TViewModel passed in instead of a
                    // raw T.
                    throw new ArgumentException(String.Format("Given object should be of type {0} or {1} but was of type {2}", typeof(T), typeof(Model.Template<T>), obj.GetType()));
                }
            }
            return this;
        }

        /// <summary>
        /// Same as the T branch of SetSelectedObject, but with a typed argument and without the
        /// null check.
        /// </summary>
        public void SetSelectedCustomEntity(T entity)
        {
            CustomEntity = viewModelCreator(entity);
            SelectedObject = CustomEntity;
        }

        public void OnMouseClickOnItem(object item)
        {
            // A click applies the item directly as a template, bypassing SelectedObject; the item
            // is expected to be a TemplateViewModel.
            DialogObserver.OnApplyTemplateExecute(item.Cast<TemplateViewModel<T, TViewModel>>().GetModel().CloneByProto());
        }
        #endregion
    }
}
