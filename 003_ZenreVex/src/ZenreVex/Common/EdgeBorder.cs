/*
 * A content control with an IsLocked flag, which defaults to false, and a command that opens a
 * purchase page in the browser. The page depends on the configured interface language.
 */
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Common;
using Gurock.SmartInspect;
using ZenreVex.Config;

namespace ZenreVex.Common
{
    public class EdgeBorder : ContentControl
    {
        public static readonly DependencyProperty IsLockedProperty;

        public bool IsLocked
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return (bool) this.GetValue(IsLockedProperty); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.SetValue(IsLockedProperty, value); }
        }

        public ICommand PurchaseCommand
        {
            // The English address is used only when ConfigLanguage is English, and every other
            // language gets the second address. LogSessions.Main is passed along with the address.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return new RelayCommand(() => global::Common.Helpers.UrlHelper.OpenUrl(ConfigLanguage.I.Language == Languages.English ? @"http://www.shop.example/processing?id=4" : @"http://www.shop.example/ru/processing?id=4", LogSessions.Main)); }
        }

        static EdgeBorder()
        {
            // The static constructor registers the property before any instance exists, so every
            // IsLocked get and set has a registered property to use.
            IsLockedProperty = DependencyProperty.Register("IsLocked", typeof(bool), typeof(EdgeBorder)
                , new PropertyMetadata(false));
        }
    }
}
