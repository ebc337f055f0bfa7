/*
 * Exposes a background worker's progress and run state to WPF bindings, and adds small animation
 * and layout helpers for UI elements. WorkerViewModel starts the worker on a thread-pool task,
 * asks it to stop, and keeps IsWorking, IsStopping and IsCompleted in step so the Start and Stop
 * commands enable correctly. While a run is active a DispatcherTimer copies progress values from
 * the provider into bindable properties on each tick. The state-change methods come in pairs, one
 * of which routes through DispatcherHelper.Invoke at Normal priority. The extension classes
 * animate a background colour, a translation with optional fade, and measure an element's layout
 * slot against another visual.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using Common;
using ZenreVex.Import;

namespace ZenreVex.Common
{
    //binds properties of worker such as currents op, progress and so on to WPF
    public class WorkerViewModel : ObservableObject
    {
        /// <summary>
        /// The worker that does the job; StartAsync runs its Start on a background task and
        /// StopExecute calls its Stop.
        /// </summary>
        private Worker _worker;

        public Worker Worker
        {
            get { return _worker; }
            set { _worker = value; }
        }

        //---------------------------------------------------------------------

        private IWorkerProgressProvider _iWorkerProgressProvider;

        /// <summary>
        /// Source that UpdateProgress reads on every timer tick; it must be set before the timer
        /// starts or the first tick dereferences null.
        /// </summary>
        public IWorkerProgressProvider IWorkerProgressProvider
        {
            get { return _iWorkerProgressProvider; }
            set { _iWorkerProgressProvider = value; }
        }

        //---------------------------------------------------------------------

        private void InitCommands()
        {
            // The Stop command's predicate depends on both IsWorking and IsStopping, so Stop is
            // only offered during a run that has not yet been asked to stop.
            StartCommand = new RelayCommand(StartExecute, CanStartExecute);
            StopCommand = new RelayCommand(StopExecute, CanStopExecute);
        }

        //---------------------------------------------------------------------

        private double _progressPercents;

        /// <summary>
        /// Each setter stores the value and raises PropertyChanged with a literal name, so renaming
        /// a property also needs the matching string changed or bindings stop updating.
        /// </summary>
        public double ProgressPercents
        {
            get { return _progressPercents; }
            set
            {
                _progressPercents = value;
                RaisePropertyChanged("ProgressPercents");
            }
        }

        private string _progressDetails;

        public string ProgressDetails
        {
            get { return _progressDetails; }
            set
            {
                _progressDetails = value;
                RaisePropertyChanged("ProgressDetails");
            }
        }

        private string _elapsedTimeString;

        public string ElapsedTimeString
        {
            get { return _elapsedTimeString; }
            set
            {
                _elapsedTimeString = value;
                RaisePropertyChanged("ElapsedTimeString");
            }
        }

        private string _currentOperationDescription;

        public string CurrentOperationDescription
        {
            get { return _currentOperationDescription; }
            set
            {
                _currentOperationDescription = value;
                RaisePropertyChanged("CurrentOperationDescription");
            }
        }

        //---------------------------------------------------------------------

        private bool _isCompleted = false;

        /// <summary>
        /// Set only by ExecutionCompleted and cleared by BeginExecution, so after a run it tells a
        /// normal finish apart from a stop.
        /// </summary>
        public bool IsCompleted
        {
            get { return _isCompleted; }
            set
            {
                _isCompleted = value;
                RaisePropertyChanged("IsCompleted");
            }
        }

        //---------------------------------------------------------------------

        private bool _isPerformingProgresslessOperation;

        public bool IsPerformingProgresslessOperation
        {
            get { return _isPerformingProgresslessOperation; }
            set
            {
                _isPerformingProgresslessOperation = value;
                RaisePropertyChanged("IsPerformingProgresslessOperation");
            }
        }

        //---------------------------------------------------------------------

        private bool _isWorking = false;
        /// <summary>
        /// Drives both command predicates: false enables Start, true enables Stop unless a stop is
        /// already pending.
        /// </summary>
        public bool IsWorking
        {
            get { return _isWorking; }
            set
            {
                _isWorking = value;
                RaisePropertyChanged("IsWorking");
            }
        }

        //---------------------------------------------------------------------

        private bool _isStopping = false;

        public bool IsStopping
        {
            get { return _isStopping; }
            set
            {
                _isStopping = value;
                RaisePropertyChanged("IsStopping");
            }
        }

        //---------------------------------------------------------------------

        private static int timerPeriodMs = 500;
        private ICommand _startCommand;
        private ICommand _stopCommand;

        /// <summary>
        /// async void wrapper so the awaitable StartAsync can serve as the command's plain action.
        /// </summary>
        public virtual async void StartExecute()
        {
            await StartAsync();
        }

        public virtual async Task StartAsync()
        {
            IsWorking = true;
            // Worker.Start runs on a thread-pool task so the UI thread stays responsive; the await
            // resumes only once Start returns.
            await Task.Factory.StartNew(Worker.Start);
        }

        //---------------------------------------------------------------------

        public virtual void StopExecute()
        {
            // Marked before calling Stop so CanStopExecute reports false while the worker winds
            // down.
            IsStopping = true;
            Worker.Stop();
        }
        //---------------------------------------------------------------------

        private void UpdateProgress()
        {
            // Polled rather than pushed: each tick copies the provider's current values, so the UI
            // lags the worker by up to one tick.
            ProgressPercents = IWorkerProgressProvider.ProgressPercents;
            CurrentOperationDescription = IWorkerProgressProvider.CurrentOperationDescription;
            IsPerformingProgresslessOperation = IWorkerProgressProvider.PerformingProgresslessOperation;
            ProgressDetails = IWorkerProgressProvider.ProgressDetails;
            var elapsedTime = IWorkerProgressProvider.ElapsedTime;

            // Hours come from TotalHours truncated, so runs over a day keep counting hours; for 26
            // h 5 min 7 s this yields "26:5:7", with no zero padding.
            ElapsedTimeString = $"{(int)elapsedTime.TotalHours}:{elapsedTime.Minutes}:{elapsedTime.Seconds}";
        }

        //---------------------------------------------------------------------

        private void BeginExecution()
        {
            IsWorking = true;
            IsCompleted = false;
            // Clearing IsCompleted here drops the previous run's result before polling starts
            // again.
            timer.Start();
        }

        //---------------------------------------------------------------------

        private void RequestStoppingExecution()
        {
            // Only flags the pending stop; the flag is cleared later by ExecutionStopped or
            // ExecutionCompleted.
            IsStopping = true;
        }

        //---------------------------------------------------------------------

        private void ExecutionStopped()
        {
            // Clears both flags so Start is enabled again, but leaves IsCompleted false to mark an
            // interrupted run.
            IsWorking = false;

            IsStopping = false;

            timer.Stop();
        }

        //---------------------------------------------------------------------

        private void ExecutionCompleted()
        {
            IsWorking = false;

            IsStopping = false;

            // Completion differs from a stop only by this flag; both paths halt the progress
            // timer.
            IsCompleted = true;

            timer.Stop();
        }

        //---------------------------------------------------------------------

        private void BeginExecutionDispatcher()
        {
            // These wrappers pass the matching state change to DispatcherHelper.Invoke at Normal
            // priority instead of running it on the caller's thread.
            DispatcherHelper.Invoke(BeginExecution, DispatcherPriority.Normal);
        }
        //---------------------------------------------------------------------

        private void RequestStoppingExecutionDispatcher()
        {
            DispatcherHelper.Invoke(RequestStoppingExecution, DispatcherPriority.Normal);
        }
        //---------------------------------------------------------------------

        private void ExecutionDidStoppedDispatcher()
        {
            DispatcherHelper.Invoke(ExecutionStopped, DispatcherPriority.Normal);
        }

        //---------------------------------------------------------------------

        private void CompleteExecutionDispatcher()
        {
            DispatcherHelper.Invoke(ExecutionCompleted, DispatcherPriority.Normal);
        }

        //---------------------------------------------------------------------

        private DispatcherTimer timer;

        /// <summary>
        /// Every tick refreshes all bound progress properties via UpdateProgress.
        /// </summary>
        private void TimerTick(object sender, EventArgs e)
        {
            UpdateProgress();
        }

        //---------------------------------------------------------------------

        private bool CanStartExecute()
        {
            // A new run may begin only when none is active.
            return !IsWorking;
        }

        //---------------------------------------------------------------------

        private bool CanStopExecute()
        {
            // True only while running and before a stop has been requested, so Stop cannot be
            // issued twice.
            return IsWorking && !IsStopping;
        }

        //---------------------------------------------------------------------

        public ICommand StartCommand
        {
            get { return _startCommand; }
            set { _startCommand = value; }
        }

        //---------------------------------------------------------------------

        public ICommand StopCommand
        {
            get { return _stopCommand; }
            set { _stopCommand = value; }
        }
    }

    /// <summary>
    /// Animation helpers that start WPF animations on brushes, transforms and opacity.
    /// </summary>
    public static class AnimationExtensions
    {
        public static void AnimateBackground(this UIElement el, Brush to, int durationMs = 300)
        {
            // The target colour is read from a SolidColorBrush, so any other brush type passed as
            // the target fails the cast.
            var colorAnimation = new ColorAnimation
            {
                To = to.ConvertToColor(),
                Duration = TimeSpan.FromMilliseconds(durationMs)
            };

            if (el is Control)
            {
                // A new brush with the current colour replaces the existing one so the animation
                // runs on a brush owned by this element rather than a possibly shared or frozen
                // one; the current background must also be a SolidColorBrush.
                el.Cast<Control>().Background = new SolidColorBrush(el.Cast<Control>().Background.Cast<SolidColorBrush>().Color);
                el.Cast<Control>().Background.BeginAnimation(SolidColorBrush.ColorProperty, colorAnimation);
                return;
            }

            // Only Control and Border are handled; any other element is left unchanged.
            if (el is Border)
            {
                el.Cast<Border>().Background = new SolidColorBrush(el.Cast<Border>().Background.Cast<SolidColorBrush>().Color);
                el.Cast<Border>().Background.BeginAnimation(SolidColorBrush.ColorProperty, colorAnimation);
            }
        }

        public static void AnimateTranslate(this UIElement view, double fromX, double fromY, double toX, double toY, EasingMode easeX, EasingMode easeY, double opacityTo, Action onCompleted, int durationMs = 200, bool keepOpacity = true, int delayMs = 0, int opacityAnimDelay = 0)
        {
            // Any existing RenderTransform is replaced, so translation always starts from fromX,
            // fromY.
            var trans = new TranslateTransform(fromX, fromY);
            view.RenderTransform = trans;

            var animX = new DoubleAnimation
            {
                To = toX,
                Duration = TimeSpan.FromMilliseconds(durationMs),
                EasingFunction = new ExponentialEase { EasingMode = easeX },
                BeginTime = TimeSpan.FromMilliseconds(delayMs)
            };

            var animY = new DoubleAnimation
            {
                To = toY,
                Duration = TimeSpan.FromMilliseconds(durationMs),
                EasingFunction = new ExponentialEase { EasingMode = easeY },
                BeginTime = TimeSpan.FromMilliseconds(delayMs)
            };

            // A negative opacityTo means no fade; the callback then hangs on the X animation,
            // otherwise the opacity animation receives it, so it fires once either way.
            if (onCompleted != null && opacityTo < 0)
            {
                animX.Completed += (s, e) => onCompleted();
            }

            trans.BeginAnimation(TranslateTransform.XProperty, animX);
            trans.BeginAnimation(TranslateTransform.YProperty, animY);

            // Fading to about zero eases in, other targets ease out; keepOpacity holds the final
            // opacity, otherwise it returns to the base value. The fade waits delayMs plus
            // opacityAnimDelay, e.g. 100 and 50 give 150 ms.
            if (opacityTo >= 0)
            {
                view.AnimateOpacity(opacityTo, durationMs, new ExponentialEase()
                {
                    EasingMode = opacityTo.IsAlmostZero(0.00001) ? EasingMode.EaseIn : EasingMode.EaseOut
                }, keepOpacity ? FillBehavior.HoldEnd : FillBehavior.Stop, onCompleted, delayMs + opacityAnimDelay);
            }
        }
    }

    public static class BrushExtensions
    {
        public static Color ConvertToColor(this Brush brush)
        {
            // Works only for SolidColorBrush; other brush types fail the cast.
            return brush.Cast<SolidColorBrush>().Color;
        }
    }

    public static class FrameworkElementExtentions
    {
        public static Rect GetBoundsRelativeTo(this FrameworkElement element, Visual relativeTo)
        {
            // The layout slot the parent gave the element is mapped through the
            // element-to-relativeTo transform, and TransformBounds returns the axis-aligned
            // rectangle enclosing the result.
            return element.TransformToVisual
                (relativeTo).TransformBounds(LayoutInformation.GetLayoutSlot(element));
        }
    }
}
