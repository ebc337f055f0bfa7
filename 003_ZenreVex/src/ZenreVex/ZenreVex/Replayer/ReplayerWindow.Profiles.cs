namespace ZenreVex.Replayer
{
    using System.Windows.Controls;

    public partial class ReplayerWindow
    {
        /// <summary>The profile chosen in the top bar: switched to by the view model's command (the current one, which the
        /// binding selects, it leaves as it is).</summary>
        private void OnProfileSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var comboBox = (ComboBox)sender;
            var command = ((ReplayerViewModel)comboBox.DataContext).SwitchProfileCommand;
            if (command.CanExecute(comboBox.SelectedItem))
            {
                command.Execute(comboBox.SelectedItem);
            }
        }
    }
}
