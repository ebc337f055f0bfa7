/*
 * Limits popups to 75% of working areas over 1080 high: 1440 gives 1080, while 900 stays 900.
 */
namespace ZenreVex.Common
{
    public class PopupHeightHelper
    {
        public static double GetPopupMaxHeight(double workingAreaHeight)
        {
            return workingAreaHeight > 1080
                ? workingAreaHeight * 0.75
                : workingAreaHeight;
        }
    }
}
