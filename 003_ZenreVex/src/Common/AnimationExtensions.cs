using System;
using System.Windows;
using System.Windows.Media.Animation;

namespace Common
{
    public static class AnimationExtensions
    {
        public static void AnimateOpacity(this UIElement element, double to, int durationMs, IEasingFunction ease = null,
            FillBehavior fillBehavior = FillBehavior.HoldEnd, Action onCompleted = null, int delayMs = 0)
        {
            var animation = new DoubleAnimation
            {
                To = to,
                Duration = TimeSpan.FromMilliseconds(durationMs),
                BeginTime = TimeSpan.FromMilliseconds(delayMs),
                EasingFunction = ease,
                FillBehavior = fillBehavior
            };

            element.Animate(UIElement.OpacityProperty, animation, onCompleted);
        }

        public static void AnimateDouble(this UIElement element, DependencyProperty property, double from, double to, int durationMs,
            Action onCompleted = null, IEasingFunction ease = null, FillBehavior fillBehavior = FillBehavior.HoldEnd, int delayMs = 0)
        {
            var animation = new DoubleAnimation
            {
                From = from,
                To = to,
                Duration = TimeSpan.FromMilliseconds(durationMs),
                BeginTime = TimeSpan.FromMilliseconds(delayMs),
                EasingFunction = ease,
                FillBehavior = fillBehavior
            };

            element.Animate(property, animation, onCompleted);
        }

        public static void Animate(this UIElement element, DependencyProperty property, AnimationTimeline animation, Action onCompleted = null)
        {
            if (onCompleted != null)
                animation.Completed += (s, e) => onCompleted();

            element.BeginAnimation(property, animation);
        }
    }
}
