namespace ZenreVex.Model
{
	public partial class PopupProfile
	{
		public PopupProfile()
		{
			Popup = new Popup();
		}

		public PopupProfile(Popup popup)
		{
			Popup = popup;
		}
	}
}
