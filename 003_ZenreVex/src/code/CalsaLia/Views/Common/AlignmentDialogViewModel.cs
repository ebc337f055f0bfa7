/*
 * Models a 3×3 grid of alignment choices as nine boolean flags and converts between those flags
 * and a vertical/horizontal alignment pair. Align resets the grid so that only the flag matching
 * the given pair is set. SubscribedPropertyChanged reacts to a flag property change when at least
 * one flag is set. It first raises PreviewAlignmentChanged, then stores the derived pair in
 * VerticalAlignment and HorizontalAlignment, and finally raises AlignmentChanged. Two guard flags
 * keep each event from re-entering itself while its handlers run.
 */
using System;
using System.Windows;
using Common;

namespace ZenreVex.Common
{
    public partial class AlignmentDialogViewModel : ObservableObject
    {
        /// <summary>
        /// Both delegates stay null until someone subscribes, so each invocation below checks for
        /// null first.
        /// </summary>
        private Action<AlignmentDialogViewModel, AlignmentDialogChangedEventArgs> _AlignmentChanged;
        private Action<AlignmentDialogViewModel, AlignmentDialogChangedEventArgs> _PreviewAlignmentChanged;

        private bool _preventEventRaising = false;

        /// <summary>
        /// One field per grid cell (row, then column). The setters do not clear the other cells, so
        /// several can be true at once.
        /// </summary>
        private bool _isTopLeft;
        private bool _isTopCenter;
        private bool _isTopRight;
        private bool _isCenterLeft;
        private bool _isCenterCenter;
        private bool _isCenterRight;
        private bool _isBottomLeft;
        private bool _isBottomCenter;
        private bool _isBottomRight;


        /// <summary>
        /// Each guard is true only while its event is being dispatched. A handler that changes a
        /// flag synchronously therefore cannot trigger a nested raise of the same event.
        /// </summary>
        private bool _previewAlignmentChangedEventRaised = false;
        private bool _alignmentChangedEventRaised = false;

        public event Action<AlignmentDialogViewModel, AlignmentDialogChangedEventArgs> AlignmentChanged
        {
            add { _AlignmentChanged += value; }
            remove { _AlignmentChanged -= value; }
        }
        public event Action<AlignmentDialogViewModel, AlignmentDialogChangedEventArgs> PreviewAlignmentChanged
        {
            add { _PreviewAlignmentChanged += value; }
            remove { _PreviewAlignmentChanged -= value; }
        }

        /// <summary>
        /// Every assignment raises a notification, even when the value is unchanged.
        /// </summary>
        public bool IsTopLeft
        {
            get { return _isTopLeft; }
            set
            {
                _isTopLeft = value;
                RaisePropertyChanged("IsTopLeft");
            }
        }
        public bool IsTopCenter
        {
            get { return _isTopCenter; }
            set
            {
                _isTopCenter = value;
                RaisePropertyChanged("IsTopCenter");
            }
        }
        public bool IsTopRight
        {
            get { return _isTopRight; }
            set
            {
                _isTopRight = value;
                RaisePropertyChanged("IsTopRight");
            }
        }
        public bool IsCenterLeft
        {
            get { return _isCenterLeft; }
            set
            {
                _isCenterLeft = value;
                RaisePropertyChanged("IsCenterLeft");
            }
        }
        public bool IsCenterCenter
        {
            get { return _isCenterCenter; }
            set
            {
                _isCenterCenter = value;
                RaisePropertyChanged("IsCenterCenter");
            }
        }
        public bool IsCenterRight
        {
            get { return _isCenterRight; }
            set
            {
                _isCenterRight = value;
                RaisePropertyChanged("IsCenterRight");
            }
        }
        public bool IsBottomLeft
        {
            get { return _isBottomLeft; }
            set
            {
                _isBottomLeft = value;
                RaisePropertyChanged("IsBottomLeft");
            }
        }
        public bool IsBottomCenter
        {
            get { return _isBottomCenter; }
            set
            {
                _isBottomCenter = value;
                RaisePropertyChanged("IsBottomCenter");
            }
        }
        public bool IsBottomRight
        {
            get { return _isBottomRight; }
            set
            {
                _isBottomRight = value;
                RaisePropertyChanged("IsBottomRight");
            }
        }

        /// <summary>
        /// Returns this so the call can be chained after construction, e.g. new
        /// AlignmentDialogViewModel().Align(VerticalAlignment.Bottom, HorizontalAlignment.Center)
        /// sets only IsBottomCenter.
        /// </summary>
        public AlignmentDialogViewModel Align(VerticalAlignment vertical, HorizontalAlignment horizontal)
        {
            SetAlign(vertical, horizontal);
            return this;
        }

        /// <summary>
        /// These are plain auto-properties with no change notification. They are updated only
        /// inside SubscribedPropertyChanged, not by Align itself.
        /// </summary>
        public VerticalAlignment VerticalAlignment { get; set; }
        public HorizontalAlignment HorizontalAlignment { get; set; }

        /// <summary>
        /// Writes the fields directly, bypassing the property setters, so clearing the grid raises
        /// no notifications.
        /// </summary>
        private void SetAll(bool value)
        {
            _isTopLeft = value;
            _isTopCenter = value;
            _isTopRight = value;
            _isCenterLeft = value;
            _isCenterCenter = value;
            _isCenterRight = value;
            _isBottomLeft = value;
            _isBottomCenter = value;
            _isBottomRight = value;
        }

        /// <summary>
        /// Returns true when at least one of the nine flags is set, and false for an empty grid.
        /// </summary>
        private bool GetChanged()
        {
            if (!IsTopLeft && !IsBottomCenter && !IsTopCenter && !IsTopRight
                && !IsCenterLeft && !IsCenterCenter && !IsCenterRight
                && !IsBottomLeft && !IsBottomRight)
                return false;
            else
                return true;
        }

        private void SetAlign(VerticalAlignment verticalAlignment, HorizontalAlignment horizontalAlignment)
        {
            // При изменении прост не запускаем уведомления об изменении
            _preventEventRaising = true;

            // Clears first so that exactly one cell is selected afterwards. If either alignment is
            // Stretch, no branch matches and the grid stays empty.
            SetAll(false);
            {
                // Each branch goes through a property setter, so exactly one notification is
                // raised for the chosen cell.
                if (verticalAlignment == VerticalAlignment.Top && horizontalAlignment == HorizontalAlignment.Left)
                    IsTopLeft = true;
                else if (verticalAlignment == VerticalAlignment.Top && horizontalAlignment == HorizontalAlignment.Center)
                    IsTopCenter = true;
                else if (verticalAlignment == VerticalAlignment.Top && horizontalAlignment == HorizontalAlignment.Right)
                    IsTopRight = true;
                else if (verticalAlignment == VerticalAlignment.Center && horizontalAlignment == HorizontalAlignment.Left)
                    IsCenterLeft = true;
                else if (verticalAlignment == VerticalAlignment.Center && horizontalAlignment == HorizontalAlignment.Center)
                    IsCenterCenter = true;
                else if (verticalAlignment == VerticalAlignment.Center && horizontalAlignment == HorizontalAlignment.Right)
                    IsCenterRight = true;
                else if (verticalAlignment == VerticalAlignment.Bottom && horizontalAlignment == HorizontalAlignment.Left)
                    IsBottomLeft = true;
                else if (verticalAlignment == VerticalAlignment.Bottom && horizontalAlignment == HorizontalAlignment.Center)
                    IsBottomCenter = true;
                else if (verticalAlignment == VerticalAlignment.Bottom && horizontalAlignment == HorizontalAlignment.Right)
                    IsBottomRight = true;
            }

            _preventEventRaising = false;
        }

        /// <summary>
        /// Checks the columns left to right, and the first match wins. For example, if IsTopLeft
        /// and IsBottomRight are both true, the result is Left. An empty grid yields Stretch.
        /// </summary>
        private HorizontalAlignment GetHorizontalAlignment()
        {
            if (IsTopLeft || IsCenterLeft || IsBottomLeft)
                return HorizontalAlignment.Left;
            else if (IsTopCenter || IsCenterCenter || IsBottomCenter)
                return HorizontalAlignment.Center;
            else if (IsTopRight || IsCenterRight || IsBottomRight)
                return HorizontalAlignment.Right;
            else
                return HorizontalAlignment.Stretch;
        }

        /// <summary>
        /// Checks the rows top to bottom, and the first match wins. With IsCenterRight set the
        /// result is Center, and an empty grid yields Stretch.
        /// </summary>
        private VerticalAlignment GetVerticalAlignment()
        {
            if (IsTopLeft || IsTopCenter || IsTopRight)
                return VerticalAlignment.Top;
            else if (IsCenterLeft || IsCenterCenter || IsCenterRight)
                return VerticalAlignment.Center;
            else if (IsBottomLeft || IsBottomCenter || IsBottomRight)
                return VerticalAlignment.Bottom;
            else
                return VerticalAlignment.Stretch;
        }

        #region Aligmnent

        /// <summary>
        /// Every flag property name contains "Is". The GetChanged check means that clearing the
        /// last flag fires no events.
        /// </summary>
        private void SubscribedPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Запуск события о изменении
            if (e.PropertyName.Contains("Is") && GetChanged())
            {
                // The preview is raised before the properties are updated. Preview handlers
                // therefore still see the old VerticalAlignment and HorizontalAlignment, while the
                // event arguments already carry the new pair.
                RaiseAlignmentChangedEvent();

                // The stored pair is derived from the flags in the same way as the event
                // arguments, so after a change to IsTopRight both properties read Top and Right.
                VerticalAlignment = GetVerticalAlignment();
                HorizontalAlignment = GetHorizontalAlignment();

                // Raised last, so by then the properties already match the arguments passed to
                // handlers.
                DelayAlignmentChangedEvent();
            }
        }

        private void RaiseAlignmentChangedEvent()
        {
            // Отправка события об изменении
            if (!_previewAlignmentChangedEventRaised)
            {
                _previewAlignmentChangedEventRaised = true;

                // The arguments are recomputed from the current flags rather than taken from the
                // stored properties, which have not been updated yet at this point.
                if (_PreviewAlignmentChanged != null)
                    _PreviewAlignmentChanged(this, new AlignmentDialogChangedEventArgs(
                        GetVerticalAlignment(),
                        GetHorizontalAlignment()));

                // Resetting the guard allows the next independent flag change to raise the preview
                // again.
                _previewAlignmentChangedEventRaised = false;
            }
        }

        private void DelayAlignmentChangedEvent()
        {
            if(!_alignmentChangedEventRaised)
            {
                _alignmentChangedEventRaised = true;
                // Handlers receive the same pair that was just written to VerticalAlignment and
                // HorizontalAlignment, because the flags have not changed since then.
                _AlignmentChanged?.Invoke(this, new AlignmentDialogChangedEventArgs(
                    GetVerticalAlignment(),
                    GetHorizontalAlignment()));
                _alignmentChangedEventRaised = false;
            }
        }
        #endregion
    }
}
