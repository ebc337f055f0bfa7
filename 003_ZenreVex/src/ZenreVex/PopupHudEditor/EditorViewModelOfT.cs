/*
 * Edits one popup-bearing profile picked in a selection dialog. The constructor seeds the dialog
 * with the given profile, or the repository's first one, and each later selection change is routed
 * into the Profile setter. That setter rebuilds the root popup view model from the profile's
 * popup. Saving copies the edited popup tree back into the profile and persists it.
 */
using ZenreVex.Model;
using System;
using System.Linq;
using Common;
using ZenreVex.Common;
using System.Windows;

namespace ZenreVex.PopupHudEditor 
{
    public class EditorViewModel<T> : EditorViewModel where T : MultiEntity, IHasPopup, new()
    {
        private T profile;
        private MultiEntitySelectionDialogViewModel<T> profileSelectionDialog;
        private bool isHiddenInEditor;

        public EditorViewModel(T profile)
        {
            this.profileSelectionDialog = new MultiEntitySelectionDialogViewModel<T>();
            // With a null argument, the repository's first object is used; if the repository is
            // empty, Profile stays null and saving is disabled.
            this.ProfileSelectionDialog.SelectedItem = profile ?? Workflow.Get<Repository<T>>().ListObjects.FirstOrDefault();
            this.ProfileSelectionDialog.SelectedItemChanged += this.OnSelectedProfileChanged;
            this.Profile = this.ProfileSelectionDialog.SelectedItem;
            this.SaveProfileCommand = new RelayCommand(this.SaveProfile, this.CanSaveProfile);
        }

        public T Profile
        {
            get => this.profile;
            set
            {
                this.profile = value;

                if (value != null)
                {
                    this.IsHiddenInEditor = value.IsHiddenInEditor;
                    // This adds a "New tab" page to the profile's own model, so an empty popup
                    // always opens with one tab.
                    if (value.Popup.StatPages.Count == 0)
                    {
                        value.Popup.StatPages.Add(new StatPage { Title = "New tab" });
                    }

                    this.RootPopup = new PopupViewModel(value.Popup, this) { IsRootPopup = true };
                }
                else
                {
                    this.RootPopup = null;
                    this.IsHiddenInEditor = false;
                }

                RaisePropertyChanged("Profile");
            }
        }

        public MultiEntitySelectionDialogViewModel<T> ProfileSelectionDialog { get => this.profileSelectionDialog; set { this.profileSelectionDialog = value; RaisePropertyChanged(nameof(this.ProfileSelectionDialog)); } }

        public bool IsHiddenInEditor
        {
            get => this.isHiddenInEditor;
            set
            {
                this.isHiddenInEditor = value;
                RaisePropertyChanged(nameof(this.IsHiddenInEditor));
            }
        }

        protected virtual void OnSelectedProfileChanged(T obj)
        {
            this.Profile = obj;
        }

        private void SaveProfile()
        {
            // Base profiles get an " (edited)" suffix. The EndsWith check keeps repeated saves
            // from adding it twice.
            if (this.Profile.IsBase)
            {
                if (!this.ProfileSelectionDialog.SelectedItem.Name.EndsWith("(edited)"))
                {
                    this.ProfileSelectionDialog.SelectedItem.Name += " (edited)";
                }
            }

            // The view model's edits reach the entity only here, so this must run before
            // SaveEntity.
            this.Profile.Popup = this.RootPopup.GetModel();

            this.Profile.SaveEntity();
        }

        private bool CanSaveProfile()
        {
            // This also keeps SaveProfile from dereferencing a null Profile.
            return this.Profile != null;
        }
    }
}
