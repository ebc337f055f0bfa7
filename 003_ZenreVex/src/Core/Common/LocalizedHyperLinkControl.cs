/*
 * A hyperlink holding one address per language. On click it takes the Russian address when the
 * configured language is Russian, or the English one for any other language. It then opens that
 * address through the shared URL helper under the main log session.
 */
namespace ZenreVex.Common {
    using System.Diagnostics;
    using System.Windows;
    using System.Windows.Documents;
    using Config;

    public class LocalizedHyperLinkControl : Hyperlink
	{
        public static readonly DependencyProperty UrlRuProperty =
			DependencyProperty.Register("UrlRu", typeof(string), typeof(LocalizedHyperLinkControl), new PropertyMetadata());

		public static readonly DependencyProperty UrlEnProperty =
			DependencyProperty.Register("UrlEn", typeof(string), typeof(LocalizedHyperLinkControl), new PropertyMetadata());


		public string UrlRu
		{
			get { return (string) GetValue(UrlRuProperty); }
			set { SetValue(UrlRuProperty, value); }
		}

		public string UrlEn
		{
			get { return (string) GetValue(UrlEnProperty); }
			set { SetValue(UrlEnProperty, value); }
		}

		protected override void OnClick()
		{
			string url;

			if (ConfigLanguage.I.Language == Languages.Русский)
			{
				url = UrlRu;
			}
			else
			{
				url = UrlEn;
			}

			// When the chosen language's address is unset, the click does nothing and does not
			// fall back to the other language's address.
			if (url == null) {
				return;
			}

			global::Common.Helpers.UrlHelper.OpenUrl(url, LogSessions.Main);
		}
	}
}
