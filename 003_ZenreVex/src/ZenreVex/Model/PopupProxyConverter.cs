using Common;
using ZenreVex.Common;

namespace ZenreVex.Model
{
	/// <summary>
	/// Makes the <see cref="PopupProxy"/> of a HUD or popup profile.
	/// </summary>
	public class PopupProxyConverter : IConverter<IHasPopup, PopupProxy>
	{
		public PopupProxy Convert(IHasPopup profile)
		{
			return new PopupProxy(profile.Popup, Workflow.Get<FilterCheckProxyProvider>());
		}
	}
}
