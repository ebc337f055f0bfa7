/*
 * An expander that, once loaded, finds its parent window each time it is opened and passes it to
 * PinableWindowHelper.PinIfPinable. Expansion before loading does nothing.
 */
using Common;
using System.Windows;
using System.Windows.Controls;
using ZenreVex.Common;

namespace ZenreVex.DataView.AutoDescriptions
{
    public class AutoDescriptionORContainer : Expander
    {
        protected override void OnExpanded()
        {
            base.OnExpanded();

            if (IsLoaded)
            {
                var parentWindow = this.FindParentWindow();
                if (parentWindow != null)
                {
                    PinableWindowHelper.PinIfPinable(parentWindow);
                }
            }
        }
    }
}
