/*
 * Holds one badge cell for editing. SetModel copies the badge's name and id and the popup flag out
 * of the model. GetModel writes the popup assignment back. Clone and edit requests are passed to
 * MultiEntityCellContentHelper by badge id. When Badge_OnPropertyUpdated is called with a matching
 * badge, the shown name is refreshed.
 */
using Common;
using ZenreVex.Common;
using ZenreVex.Common.UndoRedo.Zenmenia;
using ZenreVex.Model;

namespace ZenreVex.PopupHudEditor
{
    public partial class BadgeCellContentViewModel : ViewModelBase<BadgeCellContent>, IMultiEntityContainer<Badge>, IMultiEntityCellContent, IHasCloneExecute, IHasCloneAndReplaceExecute, IHasEditExecute
    {
        public override void SetModel(BadgeCellContent model)
        {
            Name = model.Badge.Name;
            EntityId = model.Badge.Id;
            IsPopupAssigned = model.IsPopupAssigned;
        }

        public override BadgeCellContent GetModel(BadgeCellContent model)
        {
            // The assignment is stored only if a dialog exists and holds a nonzero popup id. For
            // example, flag on and id 7 stores true and 7. Flag on and id 0 stores false and
            // leaves AssignedPopupId as it was.
            model.IsPopupAssigned = IsPopupAssigned && (AssignedPopupDialog?.AssigenPopupId ?? 0) != 0;
            if (model.IsPopupAssigned)
                model.AssignedPopupId = AssignedPopupDialog?.AssigenPopupId ?? 0;
            return model;
        }

        private string name;
        public string Name
        {
            get { return name; }
            set { name = value; RaisePropertyChanged("Name"); }
        }

        private int entityId;
        public int EntityId
        {
            get { return entityId; }
            set { entityId = value; RaisePropertyChanged("EntityId"); }
        }

        private bool isPopupAssigned;
        public bool IsPopupAssigned
        {
            get { return isPopupAssigned; }
            set
            {
                isPopupAssigned = value;

                // Creates the dialog once, seeded from Model.AssignedPopupId, so Model must be
                // available when the flag first turns on. Turning the flag off keeps the dialog,
                // so turning it back on restores the earlier choice.
                if (value)
                {
                    if (AssignedPopupDialog == null)
                        AssignedPopupDialog = new AssignedPopupDialogViewModel(Model.AssignedPopupId);
                }

                RaisePropertyChanged("IsPopupAssigned");
            }
        }

        private AssignedPopupDialogViewModel assignedPopupDialog;
        public AssignedPopupDialogViewModel AssignedPopupDialog
        {
            get { return assignedPopupDialog; }
            set { assignedPopupDialog = value; RaisePropertyChanged("AssignedPopupDialog"); }
        }

        public object CloneExecute()
        {
            return new MultiEntityCellContentHelper<ZenreVex.Model.Badge>().CloneExecute(EntityId);
        }

        /// <summary>
        /// Unlike CloneExecute, this rebinds the cell to the copy's id. The id is left alone when
        /// cloning returns null.
        /// </summary>
        public object CloneAndReplaceExecute()
        {
            var entity = new MultiEntityCellContentHelper<ZenreVex.Model.Badge>().CloneExecute(EntityId);
            if (entity != null) EntityId = entity.Id;
            return entity;
        }

        public void EditExecute()
        {
            new MultiEntityCellContentHelper<ZenreVex.Model.Badge>().EditExecute(EntityId);
        }

        private void Badge_OnPropertyUpdated(ZenreVex.Model.Badge entity)
        {
            // Updates to other badges are ignored.
            if (EntityId == entity.Id)
            {
                EntityId = entity.Id;
                Name = entity.Name;
            }
        }
    }
}
