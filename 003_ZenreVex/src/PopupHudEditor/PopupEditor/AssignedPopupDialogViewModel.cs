/*
 * Holds the choices for assigning a popup: popup profiles wrapped as assignable items, and the
 * current selection, which may be a popup or a stat page, kept as an IHasId. The item handlers
 * keep Popups in step with popup profiles that are inserted, cloned, deleted or edited, finding
 * items by comparing the wrapped profile. The assigned id comes from whatever is selected. Stat
 * page items show their parent popup's name together with the page title.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Collections.ObjectModel;
using System.Resources;
using System.Windows;
using ZenreVex.Common;
using ZenreVex.Model;
using ZenreVex.Properties;
using Common;

namespace ZenreVex.PopupHudEditor 
{
    public partial class AssignedPopupDialogViewModel : ObservableObject 
    {
        private Repository<PopupProfile> popupsRepository;
        private ObservableCollection<AssignablePopupViewModel> popups;
        private IHasId selectedPopupObject;
        
        public ObservableCollection<AssignablePopupViewModel> Popups
        {
            get => this.popups;
            set
            {
                this.popups = value;
                RaisePropertyChanged(nameof(this.Popups));
            }
        }

        public IHasId SelectedPopupObject
        {
            get => this.selectedPopupObject;
            set
            {
                this.selectedPopupObject = value;
                RaisePropertyChanged(nameof(this.SelectedPopupObject));
            }
        }

        /// <summary>
        /// Gives 0 when nothing is selected; otherwise it gives the selection's Id, which for a
        /// stat page is the page's own id, not its popup's.
        /// </summary>
        public int AssigenPopupId => this.SelectedPopupObject?.Id ?? 0;

        public RelayCommand<IHasId> SelectPopupObectCommand { get; set; }

        private void OnItemInserted(PopupProfile newItem)
        {
            this.Popups.Add(new AssignablePopupViewModel(newItem));
        }

        private void OnItemCloned(MultiEntityClonedEventArgs<PopupProfile> x)
        {
            // Only the clone taken from the event args is added, so the source profile's item
            // stays in the list.
            this.Popups.Add(new AssignablePopupViewModel(x.Clon));
        }

        private void OnItemDeleted(PopupProfile deletedItem)
        {
            this.Popups.Remove(p => p.PopupProfile == deletedItem);
        }

        private void OnItemEdited(PopupProfile item)
        {
            // A fresh wrapper replaces the old item instead of updating it in place, so the list
            // shows a new item built from the edited profile.
            this.Popups.Replace(p => p.PopupProfile == item, new AssignablePopupViewModel(item));
        }

        private void OnSelectedItemChange(IHasId a)
        {
            this.SelectedPopupObject = a;
        }
    }

    public partial class AssignablePopupViewModel : ObservableObject, IHasId
    {
        private PopupProfile popupProfile;
        private string name;
        private ObservableCollection<object> statPages;

        public PopupProfile PopupProfile { get => this.popupProfile; set => this.popupProfile = value; }

        public string Name { get => this.name; set => this.name = value; }
        public ObservableCollection<object> StatPages
        {
            get => statPages;
            set
            {
                this.statPages = value;
                RaisePropertyChanged(nameof(this.StatPages));
            }
        }

        /// <summary>
        /// Reading Id throws NullReferenceException while PopupProfile is unset.
        /// </summary>
        public int Id => this.PopupProfile.Id;

        public override string ToString()
        {
            return this.PopupProfile.Name;
        }
    }

    public class AssignableStatPageViewModel : ObservableObject, IHasId
    {
        private StatPage statPage;
        private PopupProfile parentPopup;
        private string name;

        public StatPage StatPage { get => this.statPage; set => this.statPage = value; }

        public PopupProfile ParentPopup { get => this.parentPopup; set => this.parentPopup = value; }

        public string Name
        {
            get => this.name;
            set
            {
                this.name = value;
                this.RaisePropertyChanged(nameof(this.Name));
            }
        }

        public int Id => this.StatPage.Id;

        public override string ToString()
        {
            // For example, popup "Main" with page "Stats" gives "Main → Stats".
            return this.ParentPopup.Name + " → " + this.StatPage.Title;
        }
    }
}
