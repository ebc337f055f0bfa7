/*
 * Code-behind for the quick notes settings window: it exposes a bindable note group name, and its
 * Save button saves through the view model and then closes.
 */
#region Using

using Common;
using ObteTia;
using System.Windows;

#endregion

namespace ZenreVex.DataView
{
    /// <summary>
    /// Interaction logic for QuickNotesSettingsWindow.xaml
    /// </summary>
    public partial class QuickNotesSettingsWindow : MaterialWindow
    {
        #region Properties

        /// <summary>
        /// Registered with a null default, so the name stays unset until it is assigned or bound.
        /// </summary>
        public static readonly DependencyProperty NoteGroupNameProperty =
            DependencyProperty.Register("NoteGroupName", typeof(string), typeof(QuickNotesSettingsWindow),
                new PropertyMetadata(null));

        public string NoteGroupName
        {
            get => (string) GetValue(NoteGroupNameProperty);
            set => SetValue(NoteGroupNameProperty, value);
        }
        #endregion

        #region Event handlers

        /// <summary>
        /// Expects DataContext to be a QuickNotesSettingsViewModel. Close runs only after Save
        /// returns.
        /// </summary>
        private void SaveButton_Click(object sender, RoutedEventArgs e)
        {
            DataContext.Cast<QuickNotesSettingsViewModel>().Save();
            Close();
        }

        #endregion
    }
}
