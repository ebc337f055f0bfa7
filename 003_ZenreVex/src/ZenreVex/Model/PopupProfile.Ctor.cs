namespace ZenreVex.Model
{
	public partial class PopupProfile
	{
		public PopupProfile()
		{
		}

		public PopupProfile(Popup popup)
		{
			Popup = popup;
		}
	}
}
