namespace ZenreVex.DataView.Controls
{
  public partial class MarkedHandLabelView
  {
    public MarkedHandLabelView()
    {
      InitializeComponent();
    }
  }
}
