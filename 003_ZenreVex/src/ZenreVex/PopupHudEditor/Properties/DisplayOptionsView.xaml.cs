namespace ZenreVex.PopupHudEditor
{
    public partial class DisplayOptionsView : System.Windows.Controls.UserControl
    {
    }
}
