/*
 * Holds the showdown-only flag and the current hand list view for a last-hands dialog, and writes
 * the flag to the notes icon config when its property change is handled.
 */
using System.ComponentModel;
using Common;
using ZenreVex.DataView.HandList;
using ZenreVex.Poker;

namespace ZenreVex.DataView
{
    public class LastHandsDialogViewModel : ObservableObject
    {
        private bool showdownsOnly;
        public bool ShowdownsOnly 
        {
            get { return showdownsOnly; }
            set
            {
                // Notification fires only on an actual change, so setting the same value does not
                // lead to a config save in LastHandsDialog_PropertyChanged.
                bool changed = value != showdownsOnly;

                showdownsOnly = value;

                if(changed)
                    RaisePropertyChanged("ShowdownsOnly");
            }
        }

        private HandListView handListView;
        public HandListView HandListView
        {
            get { return handListView; }
            set
            {
                handListView = value;
                RaisePropertyChanged("HandListView");
            }
        }

        private void LastHandsDialog_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "ShowdownsOnly")
            {
                Config.ConfigNotesIcon.I.ToShowOnlyWithShowdown = ShowdownsOnly;
                Config.ConfigNotesIcon.I.Save();
            }
        }
    }
}
