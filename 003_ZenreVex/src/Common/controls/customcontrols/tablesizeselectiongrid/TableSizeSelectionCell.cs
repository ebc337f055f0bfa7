/*
 * View model for one cell of a table-size selection grid, holding its row, column and selected
 * state. Row, Column and IsSelected raise change notifications.
 */
using System.Windows.Input;
using Common;

namespace ZenreVex.Common
{
    public class TableSizeSelectionCellViewModel : ObservableObject
    {
        private int row;
        private int column;
        private bool isSelected;
        private ICommand selectCell;

        public int Row
        {
            get => row;
            // Notification is raised on every assignment, even if the value is unchanged.
            set
            {
                row = value;
                RaisePropertyChanged("Row");
            }
        }

        public int Column
        {
            get => column;
            set
            {
                column = value;
                RaisePropertyChanged("Column");
            }
        }

        public bool IsSelected
        {
            get => isSelected;
            set
            {
                isSelected = value;
                RaisePropertyChanged("IsSelected");
            }
        }

        /// <summary>
        /// Unlike the other properties, changing this command raises no change notification.
        /// </summary>
        public ICommand SelectCell
        {
            get => selectCell;
            set => selectCell = value;
        }

        private void Select()
        {
            IsSelected = true;
        }
    }
}
