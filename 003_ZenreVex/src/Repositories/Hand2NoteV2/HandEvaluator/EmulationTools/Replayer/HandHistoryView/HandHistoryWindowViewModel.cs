/*
 * Holds a hand history text and a copy command for a window to bind to; neither setter raises a
 * change notification, so bindings see only values already set when they read.
 */
using System.Windows;
using System.Windows.Input;
using Common;

namespace ZenreVex.Replayer
{
    public partial class HandHistoryWindowViewModel : ObservableObject
    {
        private string hh;
        private ICommand copyCommand;

        public string HandHistory
        {
            get { return hh; }
            set { hh = value; }
        }

        public ICommand CopyCommand
        {
            get { return copyCommand; }
            set { copyCommand = value; }
        }
    }
}
