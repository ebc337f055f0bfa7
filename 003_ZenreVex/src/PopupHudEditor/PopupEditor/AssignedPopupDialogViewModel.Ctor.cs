using System.Collections.ObjectModel;
using System.Linq;
using Common;
using ZenreVex.Common;
using ZenreVex.Model;

namespace ZenreVex.PopupHudEditor
{
    public partial class AssignedPopupDialogViewModel
    {
        /// <summary>
        /// Lets a cell choose the popup (or one of its tabs) shown on click; follows the popups repository's changes.
        /// </summary>
        public AssignedPopupDialogViewModel(int assignedPopupId)
        {
            this.popupsRepository = Workflow.Get<Repository<PopupProfile>>();
            this.Popups = new ObservableCollection<AssignablePopupViewModel>(
                (this.popupsRepository?.ListObjects ?? Enumerable.Empty<PopupProfile>()).Select(p => new AssignablePopupViewModel(p)));

            if (assignedPopupId != 0)
            {
                this.SelectedPopupObject = (IHasId)this.Popups.FirstOrDefault(p => p.Id == assignedPopupId)
                    ?? this.Popups.SelectMany(p => p.StatPages).OfType<IHasId>().FirstOrDefault(s => s.Id == assignedPopupId);
            }

            this.SelectPopupObectCommand = new RelayCommand<IHasId>(this.OnSelectedItemChange);

            Workflow.EventAggregator.GetEvent<MultiEntityCreated<PopupProfile>>().Subscribe(this.OnItemInserted);
            Workflow.EventAggregator.GetEvent<MultiEntityCloned<PopupProfile>>().Subscribe(this.OnItemCloned);
            Workflow.EventAggregator.GetEvent<MultiEntityDeleted<PopupProfile>>().Subscribe(this.OnItemDeleted);
            Workflow.EventAggregator.GetEvent<MultiEntitySaved<PopupProfile>>().Subscribe(this.OnItemEdited);
        }
    }

    public partial class AssignablePopupViewModel
    {
        /// <summary>A popup profile offered for assignment, with its tabs.</summary>
        public AssignablePopupViewModel(PopupProfile popupProfile)
        {
            this.PopupProfile = popupProfile;
            this.Name = popupProfile.Name;
            this.StatPages = new ObservableCollection<object>(
                (popupProfile.Popup?.StatPages ?? Enumerable.Empty<StatPage>()).Select(x => new AssignableStatPageViewModel
                {
                    StatPage = x,
                    ParentPopup = popupProfile,
                    Name = x.Title
                }));
        }
    }
}
