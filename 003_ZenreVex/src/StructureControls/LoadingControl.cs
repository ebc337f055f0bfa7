/*
 * A Border that loads its content in the background before showing it. On its first Loaded event,
 * the handler subscribes to ReloadRequested and runs Load on a task. It then sets Child to the
 * animated Content through the dispatcher. A reload shows ProgressRing, awaits Reload on a
 * background task, and puts the animated Content back. IRequireLoad, Content and ProgressRing must
 * be set before loading starts.
 */
#region

using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using ObteTia.Controls;
using Microsoft.Practices.Prism;
using Common;
using Gurock.SmartInspect;
using ObteTia;

#endregion

namespace ZenreVex.Common
{
    public class LoadingControl : Border
    {
        private MaterialProgressRing _progressRing;
        public MaterialProgressRing ProgressRing
        {
            get => _progressRing;
            set => _progressRing = value;
        }

        private bool _isDelayedLoadingPerformed;
        public bool IsDelayedLoadingPerformed
        {
            get => _isDelayedLoadingPerformed;
            set => _isDelayedLoadingPerformed = value;
        }

        private FrameworkElement _content;
        public FrameworkElement Content
        {
            get => _content;
            set => _content = value;
        }

        private IRequireLoad _iRequireLoad;
        public IRequireLoad IRequireLoad
        {
            get => _iRequireLoad;
            set => _iRequireLoad = value;
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // The flag makes the subscription and the load happen once, even if Loaded fires
            // again.
            if (!IsDelayedLoadingPerformed)
            {
                IRequireLoad.ReloadRequested += OnReloadRequested;
                IsDelayedLoadingPerformed = true;
                // The continuation runs whether Load completes or throws, and LoadContent goes
                // through the dispatcher so Child is set on the UI thread.
                Task.Factory.StartNew(() => IRequireLoad.Load()).ContinueWith(_ => DispatcherHelper.Invoke(LoadContent, DispatcherPriority.Normal));
            }
        }

        private async void OnReloadRequested()
        {
            // The progress ring stays in place until Reload finishes on its background task.
            Child = ProgressRing;
            await Task.Factory.StartNew(IRequireLoad.Reload);

            Child = ((UIElement)Content).AnimateOpacity(200, 0, 1);
        }

        private void LoadContent()
        {
            Child = ((UIElement)Content).AnimateOpacity(200, 0, 1);
        }
    }
}
