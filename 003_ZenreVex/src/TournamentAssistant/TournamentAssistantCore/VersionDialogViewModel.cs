/*
 * Backs the version dialog: each bindable property raises RaisePropertyChanged so the view
 * refreshes, and three commands open the release notes, roll back, or download the newest version.
 * The update command is enabled only while no download is running and the app is not up to date.
 * While UpdateToNewestVersionExeute runs, it builds a progress view model on a shared observer and
 * sets IsDownloading around the awaited UpdateHelper.DownloadAndUpdate call. That flag disables
 * the command during the download. IsRollbackPossible is a plain field, so set it before the
 * rollback command's state is read.
 */
using System;
using ZenreVex.Common;
using System.Windows.Input;
using Common;
using Common.Helpers;
using ZenreVex.Common.Providers;
using ZenreVex.Config;

namespace ZenreVex
{ 
    public partial class VersionDialogViewModel : ObservableObject
    {
        /// <summary>
        /// Has no change notification; CanRollbackExecute reads it directly.
        /// </summary>
        public bool IsRollbackPossible;
        private string _version;
        private bool _isUpToDate;
        private string _newestVersion;
        private ProgressViewModel _downloadingProgress;
        private bool _isDownloading;
        
        public string Version
        {
            get
            {
                return _version;
            }
            set
            {
                _version = value;
                this.RaisePropertyChanged(nameof(Version));
            }
        }

        public bool IsUpToDate
        {
            get
            {
                return _isUpToDate;
            }
            set
            {
                _isUpToDate = value;
                this.RaisePropertyChanged(nameof(IsUpToDate));
            }
        }

        public string NewestVersion
        {
            get
            {
                return _newestVersion;
            }
            set
            {
                _newestVersion = value;
                this.RaisePropertyChanged(nameof(NewestVersion));
            }
        }

        public ProgressViewModel DownloadingProgress
        {
            get
            {
                return _downloadingProgress;
            }
            set
            {
                _downloadingProgress = value;
                this.RaisePropertyChanged(nameof(DownloadingProgress));
            }
        }

        public bool IsDownloading
        {
            get
            {
                return _isDownloading;
            }
            set
            {
                _isDownloading = value;
                this.RaisePropertyChanged(nameof(IsDownloading));
            }
        }
        /// <summary>
        /// Picks the Russian What's New link when the configured language is Русский, otherwise the
        /// English one; each property read creates a new command object.
        /// </summary>
        public ICommand UpdateDetailsCommand
        {
            get
            {
                return new RelayCommand(() => UrlHelper.OpenUrl(
                    ConfigLanguage.I.Language == Languages.Русский
                    ? ExternalUrlProvider.WhatsNewUrlRu
                    : ExternalUrlProvider.WhatsNewUrlEn));
            }
        }

        public ICommand RollbackCommand
        {
            get
            {
                return new RelayCommand(RollbackExecute, CanRollbackExecute);
            }
        }

        public ICommand UpdateToNewestVersionCommand
        {
            get
            {
                return new RelayCommand(UpdateToNewestVersionExeute, CanUpdateToNewestVersionExeute);
            }
        }

        public async void UpdateToNewestVersionExeute()
        {
            // Handing the same observer to the progress view model and to DownloadAndUpdate ties
            // the progress display to this download.
            DownloadProgressObserver observer = new DownloadProgressObserver();
            DownloadingProgress = new ProgressViewModel(observer);
            // Set before the await so CanUpdateToNewestVersionExeute turns false and a second
            // download cannot start while this one runs.
            IsDownloading = true;
            await UpdateHelper.DownloadAndUpdate(observer);
            IsDownloading = false;
        }

        private bool CanRollbackExecute()
        {
            return IsRollbackPossible;
        }

        /// <summary>
        /// For example, with IsDownloading false and IsUpToDate false this returns true; if either
        /// flag is true, the command is disabled.
        /// </summary>
        private bool CanUpdateToNewestVersionExeute()
        {
            return !IsDownloading && !IsUpToDate;
        }
    }
}
