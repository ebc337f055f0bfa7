using ObteTia;

namespace ZenreVex.MarkedHands
{
	public partial class MarkedHandsWindow : MaterialWindow
	{}
}
