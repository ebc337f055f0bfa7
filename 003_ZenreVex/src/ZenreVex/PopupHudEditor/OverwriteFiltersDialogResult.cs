/*
 * Holds the overwrite dialog's answer; each command sets one flag true and leaves the other false.
 */
namespace ZenreVex.PopupHudEditor
{
    public class OverwriteFiltersDialogResult
    {
        public bool Overwrite;
        public bool JustCopy;
    }
}
