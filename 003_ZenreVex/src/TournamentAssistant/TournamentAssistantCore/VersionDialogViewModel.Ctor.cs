using ZenreVex.Common;

namespace ZenreVex
{
    public partial class VersionDialogViewModel
    {
        /// <summary>
        /// The program's version against the one the server offers (VersionProvider): the server's version is
        /// installed by the update, or by the rollback when the program's own version is newer.
        /// </summary>
        public VersionDialogViewModel()
        {
            Version = VersionProvider.GetUserFriendlyVersion(VersionProvider.CurrentVersion);
            NewestVersion = VersionProvider.NewestVersion;
            IsUpToDate = VersionProvider.IsUpToDate;

            if (!IsUpToDate && VersionProvider.Version != null)
            {
                var current = Hand2NoteVersionInfo.Parse(VersionProvider.CurrentVersion);
                IsRollbackPossible = !VersionProvider.IsHigherOrEqual(current.FirstVersionNumber, current.SecondVersionNumber,
                    current.ThirdVersionNumber, current.FourthVersionNumber);
            }
        }

        private void RollbackExecute()
        {
            UpdateToNewestVersionExeute();
        }
    }
}
