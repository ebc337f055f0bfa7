/*
 * Gives a WPF window chrome drawn by its own template: close, minimize and maximize buttons, a
 * drag area, edge rectangles for resizing, and an optional navigation drawer. The parts are found
 * by their PART_ names when the template is applied. OnApplyTemplate wires handlers to those parts
 * and hooks the window's message procedure, so that a maximized window covers the monitor's work
 * area plus the shadow margins. Resizing is handed to the operating system by sending a system
 * size command to the handle captured in SourceInitialized, which must have fired before the first
 * resize. Dependency properties set up the title area, the shadow margin and which actions are
 * allowed.
 */
using ObteTia.Controls;
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Shapes;

namespace ObteTia
{
    /// <summary>
    /// Lookless window: the static constructor sets its default style key to this type, so a theme
    /// style for MaterialWindow must supply the template whose named parts are looked up below.
    /// </summary>
    public class MaterialWindow : Window
    {
        /// <summary>
        /// Amount in pixels of how much shadow margins will be shifted to left and right sides.
        /// You can use it for lining the content of the window with 
        /// shadow margins property in title.
        /// </summary>
        public static double ShadowMarginShift = 10;
        /// <summary>
        /// When set, the close button invokes this action instead of calling Close, so the window
        /// stays open unless the action closes it.
        /// </summary>
        public static readonly DependencyProperty OnCloseButtonClickProperty =
            DependencyProperty.Register("OnCloseButtonClick", typeof(Action), typeof(MaterialWindow), new PropertyMetadata(null));
        /// <summary>
        /// Default true; it is read only in OnApplyTemplate, so changing it after the template is
        /// applied neither adds nor removes the drag handler.
        /// </summary>
        public static readonly DependencyProperty CanMoveProperty =
            DependencyProperty.Register("CanMove", typeof(bool), typeof(MaterialWindow), new PropertyMetadata(true));
        /// <summary>
        /// Default true; like CanMove it is checked once when the template is applied, which
        /// decides whether the edge rectangles get resize handlers at all.
        /// </summary>
        public static readonly DependencyProperty CanResizeProperty =
            DependencyProperty.Register("CanResize", typeof(bool), typeof(MaterialWindow), new PropertyMetadata(true));
        public static readonly DependencyProperty IsMaximizeAllowedProperty =
            DependencyProperty.Register("IsMaximizeAllowed", typeof(bool), typeof(MaterialWindow), new PropertyMetadata(true));
        public static readonly DependencyProperty IsMinimizeAllowedProperty =
            DependencyProperty.Register("IsMinimizeAllowed", typeof(bool), typeof(MaterialWindow), new PropertyMetadata(true));
        public static readonly DependencyProperty TitleBackgroundBrushProperty =
            DependencyProperty.Register("TitleBackgroundBrush", typeof(Brush), typeof(MaterialWindow), new PropertyMetadata(null));
        public static readonly DependencyProperty TitleHoveredElementsBackgroundBrushProperty =
            DependencyProperty.Register("TitleHoveredElementsBackgroundBrush", typeof(Brush), typeof(MaterialWindow), new PropertyMetadata(null));
        public const double TitleMinHeightDefault = 30;
        public static readonly DependencyProperty TitleMinHeightProperty =
            DependencyProperty.Register("TitleMinHeight", typeof(double), typeof(MaterialWindow), new PropertyMetadata(TitleMinHeightDefault));
        public static readonly DependencyProperty HeaderProperty =
            DependencyProperty.Register("Header", typeof(object), typeof(MaterialWindow), new PropertyMetadata(null));
        public static readonly DependencyProperty TitleContentProperty =
            DependencyProperty.Register("TitleContent", typeof(FrameworkElement), typeof(MaterialWindow), new PropertyMetadata(null));
        /// <summary>
        /// Default 9, 12, 12, 18 (left, top, right, bottom). WmGetMinMaxInfo subtracts the left and
        /// top values from the maximized position and adds all four to the maximized size,
        /// truncating each to int. The window's shadow therefore lies past the work area edges when
        /// it is maximized.
        /// </summary>
        public static readonly DependencyProperty ShadowMarginProperty =
            DependencyProperty.Register("ShadowMargin", typeof(Thickness), typeof(MaterialWindow), new PropertyMetadata(new Thickness(9, 12, 12, 18)));
        public static readonly DependencyProperty NavigationMenuContentProperty =
            DependencyProperty.Register("NavigationMenuContent", typeof(FrameworkElement), typeof(MaterialWindow), new PropertyMetadata(null));
        /// <summary>
        /// On close Button Click event
        /// </summary>
        public Action OnCloseButtonClick
        {
            get
            {
                return (Action)GetValue(OnCloseButtonClickProperty);
            }
            set
            {
                SetValue(OnCloseButtonClickProperty, value);
            }
        }
        /// <summary>
        /// Specifies whether or not the title part of the window can be moved with mouse clicks
        /// </summary>
        public bool CanMove
        {
            get { return (bool)GetValue(CanMoveProperty); }
            set { SetValue(CanMoveProperty, value); }
        }
        /// <summary>
        /// Specifies whether or not the window can be resized with mouse clicks
        /// </summary>
        public bool CanResize
        {
            get { return (bool)GetValue(CanResizeProperty); }
            set { SetValue(CanResizeProperty, value); }
        }
        public bool IsMaximizeAllowed
        {
            get { return (bool)GetValue(IsMaximizeAllowedProperty); }
            set { SetValue(IsMaximizeAllowedProperty, value); }
        }
        public bool IsMinimizeAllowed
        {
            get { return (bool)GetValue(IsMinimizeAllowedProperty); }
            set { SetValue(IsMinimizeAllowedProperty, value); }
        }
        public Brush TitleBackgroundBrush
        {
            get { return (Brush)GetValue(TitleBackgroundBrushProperty); }
            set { SetValue(TitleBackgroundBrushProperty, value); }
        }
        public Brush TitleHoveredElementsBackgroundBrush
        {
            get { return (Brush)GetValue(TitleHoveredElementsBackgroundBrushProperty); }
            set { SetValue(TitleHoveredElementsBackgroundBrushProperty, value); }
        }
        public double TitleMinHeight
        {
            get { return (double)GetValue(TitleMinHeightProperty); }
            set { SetValue(TitleMinHeightProperty, value); }
        }
        /// <summary>
        /// Header content of Window
        /// </summary>
        public object Header
        {
            get { return GetValue(HeaderProperty); }
            set { SetValue(HeaderProperty, value); }
        }
        public FrameworkElement TitleContent
        {
            get { return (FrameworkElement)GetValue(TitleContentProperty); }
            set { SetValue(TitleContentProperty, value); }
        }
        public Thickness ShadowMargin
        {
            get { return (Thickness)GetValue(ShadowMarginProperty); }
            set { SetValue(ShadowMarginProperty, value); }
        }
        public FrameworkElement NavigationMenuContent
        {
            get { return (FrameworkElement)GetValue(NavigationMenuContentProperty); }
            set { SetValue(NavigationMenuContentProperty, value); }
        }
        //Parts from template
        Drawer NavigationDrawer;
        /// <summary>
        /// Both are cached in OnApplyTemplate; the handler that closes the drawer on outside clicks
        /// is attached only when the template supplies both.
        /// </summary>
        ToggleButton NavigationToggleButton;
        /// <summary>
        /// Close button
        /// </summary>
        private Button PART_CloseButton
        {
            // Each read looks the part up again with GetTemplateChild; it is null before the
            // template is applied or when no part has that name, and the direct cast throws if the
            // part is not a Button.
            get
            {
                return (Button)GetTemplateChild("PART_CloseButton");
            }
        }
        /// <summary>
        /// Minimize button
        /// </summary>
        private Button PART_MinimizeButton
        {
            get
            {
                return (Button)GetTemplateChild("PART_MinimizeButton");
            }
        }
        /// <summary>
        /// Maximize button
        /// </summary>
        private Button PART_MaximizeButton
        {
            get
            {
                return (Button)GetTemplateChild("PART_MaximizeButton");
            }
        }
        /// <summary>
        /// Title area, can be a button if it needed
        /// </summary>
        private FrameworkElement PART_DraggingArea
        {
            get
            {
                return (FrameworkElement)GetTemplateChild("PART_DraggingArea");
            }
        }
        /// <summary>
        /// Content of Window
        /// </summary>
        private Grid PART_ResizeGrid
        {
            get
            {
                // The as-cast yields null for a part of another type, which makes OnApplyTemplate
                // skip the resize wiring instead of throwing.
                return GetTemplateChild("PART_ResizeGrid") as Grid;
            }
        }
        /// <summary>
        /// Used only by ResizeWindow to pass a system command to this window's handle.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern IntPtr SendMessage(IntPtr hWnd, uint Msg, IntPtr wParam, IntPtr lParam);
        private const int WM_SYSCOMMAND = 0x112;
        /// <summary>
        /// SC_SIZE plus a ResizeDirections value forms the wParam: for example Right (2) gives
        /// 0xF002, telling the system which edge or corner the size operation drags.
        /// </summary>
        private const int SC_SIZE = 0xF000;
        /// <summary>
        /// The numbers are added unchanged to SC_SIZE, so each value chooses an edge or corner in
        /// that command.
        /// </summary>
        private enum ResizeDirections
        {
            Left = 1,
            Right = 2,
            Top = 3,
            TopLeft = 4,
            TopRight = 5,
            Bottom = 6,
            BottomLeft = 7,
            BottomRight = 8
        }
        /// <summary>
        /// Stays null until the SourceInitialized handler runs; ResizeWindow reads its Handle.
        /// </summary>
        HwndSource ParentWindow;
        static MaterialWindow()
        {
            // Without this override the default style key would remain Window's, and the PART_
            // lookups would find nothing.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(MaterialWindow), new FrameworkPropertyMetadata(typeof(MaterialWindow)));
        }
        protected override void OnInitialized(EventArgs e)
        {
            // PreviewMouseMove tunnels before the rectangles' bubbling MouseMove, so over an edge
            // the cursor is first reset to the arrow and then replaced by the resize cursor.
            PreviewMouseMove += OnPreviewMouseMove;
            // SourceInitialized is raised once the Win32 handle exists; the HwndSource captured
            // here is what ResizeWindow sends its command to.
            SourceInitialized += (a, b) =>
            {
                ParentWindow = (HwndSource)PresentationSource.FromVisual(this);
            };

            base.OnInitialized(e);
        }
        public override void OnApplyTemplate()
        {
            // Missing parts give null; a part of another type makes the cast throw.
            NavigationDrawer = (Drawer)GetTemplateChild("PART_NavigationDrawer");
            NavigationToggleButton = (ToggleButton)GetTemplateChild("PART_NavigationToggleButton");
            // The handler sits on the window's tunnelling event, so it sees every left click
            // before the controls inside do.
            if (NavigationDrawer != null && NavigationToggleButton != null)
                PreviewMouseLeftButtonDown += (sender, e) =>
                {
                    // a click inside the open drawer reaches its item; one outside it and the toggle closes it
                    if (VisualTreeHelper.HitTest(NavigationDrawer, e.GetPosition(NavigationDrawer)) == null)
                        NavigationToggle_PreviewMouseLeftButtonDown(sender, e);
                };
            var mainWindowPtr = new WindowInteropHelper(this).Handle; // Получение указателя главного окна
            HwndSource mainWindowSrc = System.Windows.Interop.HwndSource.FromHwnd(mainWindowPtr); //HwndSource с главным окном
            // From here on WindowProc sees this window's messages before default processing, and
            // that is where the maximized bounds get widened by ShadowMargin.
            mainWindowSrc.AddHook(new HwndSourceHook(WindowProc)); // Добавление обработчика обратного вызова
            base.OnApplyTemplate();
            // Each PART_ property read performs a fresh lookup; a button the template lacks leaves
            // that action without a handler.
            if (PART_CloseButton != null)
                PART_CloseButton.Click += PART_CloseButton_Click;
            if (PART_MaximizeButton != null)
                PART_MaximizeButton.Click += PART_MaximizeButton_Click;
            if (PART_MinimizeButton != null)
                PART_MinimizeButton.Click += PART_MinimizeButton_Click;
            // CanMove is compared only at this moment, when the template is applied.
            if (PART_DraggingArea != null && CanMove == true)
                PART_DraggingArea.PreviewMouseLeftButtonDown += PART_DraggingArea_PreviewMouseLeftButtonDown;
            //initialize resize rectangles
            if (PART_ResizeGrid != null && CanResize == true)
                foreach (var obj in PART_ResizeGrid.Children)
                {
                    // Only Rectangle children get the resize handlers; their Name selects the edge
                    // in the two handlers below, and any other name does nothing.
                    if (obj is Rectangle)
                    {
                        var rect = obj as Rectangle;
                        rect.PreviewMouseDown += ResizeRectangle_PreviewMouseDown;
                        rect.MouseMove += ResizeRectangle_MouseMove;
                    }
                }
        }

        private void PART_DraggingArea_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // A double click toggles the state first: Normal becomes Maximized, and any other
            // state becomes Normal.
            if (e.ClickCount == 2) // Double Click
            {
                //Maximized window
                WindowState = WindowState == WindowState.Normal ? WindowState.Maximized : WindowState.Normal;
            }
            // DragMove runs even after a double click; any exception it throws is caught and
            // discarded.
            try
            {
                DragMove();
            }
            catch (Exception)
            {
            }
        }
        protected void OnPreviewMouseMove(object sender, MouseEventArgs e)
        {
            // While a button is held, for example during a resize, the cursor is left as it is;
            // once the button is released it goes back to the arrow.
            if (Mouse.LeftButton != MouseButtonState.Pressed)
                this.Cursor = Cursors.Arrow;
        }
        /// <summary>
        /// Sending message to operating system that user wanna change window size
        /// </summary>
        private void ResizeWindow(ResizeDirections direction)
        {
            // A maximized window is not resized. ParentWindow must already be set by
            // SourceInitialized, because its Handle is dereferenced here.
            if (WindowState != WindowState.Maximized)
                SendMessage(ParentWindow.Handle, WM_SYSCOMMAND, (IntPtr)(SC_SIZE + (int)direction), IntPtr.Zero);
        }
       
       /// <summary>
       /// Minimize click
       /// </summary>
        private void PART_MinimizeButton_Click(object sender, RoutedEventArgs e)
        {
            WindowState = WindowState.Minimized;
        }
       /// <summary>
       /// Maximize click
       /// </summary>
        private void PART_MaximizeButton_Click(object sender, RoutedEventArgs e)
        {
            // Maximized goes back to Normal; any other state, including Minimized, becomes
            // Maximized.
            if (WindowState == WindowState.Maximized)
            {
                WindowState = WindowState.Normal;
            }
            else
            {
                WindowState = WindowState.Maximized;
            }
        }

        /// <summary>
        /// Close click
        /// </summary>
        private void PART_CloseButton_Click(object sender, RoutedEventArgs e)
        {
            // The action replaces Close entirely; nothing else runs when it is set.
            if (OnCloseButtonClick != null)
                OnCloseButtonClick();
            else
                Close();
        }

        private IntPtr WindowProc(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            // Only one message is intercepted. It is answered by WmGetMinMaxInfo and marked
            // handled, so no later handler runs for it; every other message passes on with handled
            // left false.
            switch (msg)
            {
                case 0x0024:
                    WmGetMinMaxInfo(hWnd, lParam);
                    handled = true;
                    break;
            }
            // The same zero result is returned whether or not the message was handled.
            return (IntPtr)0;
        }
        private void WmGetMinMaxInfo(IntPtr hwnd, IntPtr lParam)
        {
            // The structure is copied out of lParam, edited as a managed copy, and written back at
            // the end of the method.
            MINMAXINFO mmi = (MINMAXINFO)Marshal.PtrToStructure(lParam, typeof(MINMAXINFO));
            // Nearest-monitor lookup picks the closest monitor even when the window lies on none.
            int MONITOR_DEFAULTTONEAREST = 0x00000002;
            IntPtr monitor = MonitorFromWindow(hwnd, (uint)MONITOR_DEFAULTTONEAREST);
            if (monitor != IntPtr.Zero)
            {
                MONITORINFO monitorInfo = new MONITORINFO();
                // cbSize must hold the structure size before GetMonitorInfo fills in the rest.
                monitorInfo.cbSize = Marshal.SizeOf(monitorInfo);
                GetMonitorInfo(monitor, ref monitorInfo);
                RECT rcWorkArea = monitorInfo.rcWork;
                RECT rcMonitorArea = monitorInfo.rcMonitor;
                // The maximized position is relative to the monitor origin, pulled back by the
                // shadow margin. Example: work area 0,0,1920,1040 on a 0,0,1920,1080 monitor with
                // the default margin gives position -9, -12.
                mmi.ptMaxPosition.X = Math.Abs(rcWorkArea.Left - rcMonitorArea.Left)-(int)ShadowMargin.Left;
                mmi.ptMaxPosition.Y = Math.Abs(rcWorkArea.Top - rcMonitorArea.Top) - (int)ShadowMargin.Top;
                // Continuing the example: width 1920 + 12 + 9 = 1941 and height 1040 + 18 + 12 =
                // 1070, so the shadow margins fall outside the work area.
                mmi.ptMaxSize.X = Math.Abs(rcWorkArea.Right - rcWorkArea.Left)+ (int)ShadowMargin.Right+ (int)ShadowMargin.Left;
                mmi.ptMaxSize.Y = Math.Abs(rcWorkArea.Bottom - rcWorkArea.Top) + (int)ShadowMargin.Bottom + (int)ShadowMargin.Top;
                // MinWidth and MinHeight are passed as is, truncated to int, as the smallest size
                // the user can drag the window to.
                mmi.ptMinTrackSize.X = (int)this.MinWidth;
                mmi.ptMinTrackSize.Y = (int)this.MinHeight;
            }
            // Written back even when no monitor was found, in which case the structure returns
            // unchanged.
            Marshal.StructureToPtr(mmi, lParam, true);
        }

        /// <summary>
        /// Point structure
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct POINT
        {
            /// <summary>
            /// Sequential layout keeps X before Y, matching the native POINT that the marshaller
            /// copies field by field.
            /// </summary>
            public int X;
            public int Y;
            public POINT(int x, int y)
            {
                this.X = x;
                this.Y = y;
            }
        }
        /// <summary>
        /// Rectangle structure
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct RECT
        {
            /// <summary>
            /// Field order Left, Top, Right, Bottom must match the native RECT, because the
            /// marshaller maps fields by position.
            /// </summary>
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;
            public RECT(int left, int top, int right, int bottom)
            {
                this.Left = left;
                this.Top = top;
                this.Right = right;
                this.Bottom = bottom;
            }
        }
        /// <summary>
        /// Window info structure
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct MINMAXINFO
        {
            /// <summary>
            /// Fields are mapped by position, so ptMaxSize must stay the second POINT and
            /// ptMaxPosition the third for the edits in WmGetMinMaxInfo to reach the right slots.
            /// </summary>
            public POINT ptReserved;
            public POINT ptMaxSize;
            public POINT ptMaxPosition;
            public POINT ptMinTrackSize;
            public POINT ptMaxTrackSize;
        }
        /// <summary>
        /// Monitor info structure
        /// </summary>

        [StructLayout(LayoutKind.Sequential)]
        private struct MONITORINFO
        {
            /// <summary>
            /// cbSize comes first in the native layout and is filled in before the call.
            /// </summary>
            public int cbSize;
            public RECT rcMonitor;
            public RECT rcWork;
            public uint dwFlags;
        }
        [DllImport("user32")]
        private static extern IntPtr MonitorFromWindow(IntPtr handle, uint flags);

        [DllImport("user32")]
        private static extern bool GetMonitorInfo(IntPtr hMonitor, ref MONITORINFO lpmi);

        /// <summary>
        /// Resize mouse down
        /// </summary>
        protected void ResizeRectangle_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Handlers are attached only to Rectangles, so the sender is one. Its Name picks both
            // the cursor and the direction; names match case-sensitively, and an unknown name does
            // nothing.
            var name = (sender as Rectangle).Name;
            switch (name)
            {
                // The cursor is set before ResizeWindow so that the resize cursor is showing when
                // the system size operation starts.
                case "left":
                    {
                        Cursor = Cursors.SizeWE;
                        ResizeWindow(ResizeDirections.Left);
                        break;
                    }
                case "right":
                    {
                        Cursor = Cursors.SizeWE;
                        ResizeWindow(ResizeDirections.Right);
                        break;
                    }
                case "topLeft":
                    {
                        Cursor = Cursors.SizeNWSE;
                        ResizeWindow(ResizeDirections.TopLeft);
                        break;
                    }
                case "top":
                    {
                        Cursor = Cursors.SizeNS;
                        ResizeWindow(ResizeDirections.Top);
                        break;
                    }
                case "topRight":
                    {
                        Cursor = Cursors.SizeNESW;
                        ResizeWindow(ResizeDirections.TopRight);
                        break;
                    }
                case "bottomLeft":
                    {
                        Cursor = Cursors.SizeNESW;
                        ResizeWindow(ResizeDirections.BottomLeft);
                        break;
                    }
                case "bottomRight":
                    {
                        Cursor = Cursors.SizeNWSE;
                        ResizeWindow(ResizeDirections.BottomRight);
                        break;
                    }
                case "bottom":
                    {
                        Cursor = Cursors.SizeNS;
                        ResizeWindow(ResizeDirections.Bottom);
                        break;
                    }
                default:
                    break;
            }
        }
        /// <summary>
        /// Resize Mouse move
        /// </summary>
        protected void ResizeRectangle_MouseMove(object sender, MouseEventArgs e)
        {
            // Uses the same name-to-cursor mapping as the mouse-down handler so that hovering and
            // dragging show one cursor; the two switches must be changed together.
            var name = (sender as Rectangle).Name;
            switch (name)
            {
                case "left":
                    {
                        Cursor = Cursors.SizeWE;
                        break;
                    }
                case "right":
                    {
                        Cursor = Cursors.SizeWE;
                        break;
                    }
                case "topLeft":
                    {
                        Cursor = Cursors.SizeNWSE;
                        break;
                    }
                case "top":
                    {
                        Cursor = Cursors.SizeNS;
                        break;
                    }
                case "topRight":
                    {
                        Cursor = Cursors.SizeNESW;
                        break;
                    }
                case "bottomLeft":
                    {
                        Cursor = Cursors.SizeNESW;
                        break;
                    }
                case "bottomRight":
                    {
                        Cursor = Cursors.SizeNWSE;
                        break;
                    }
                case "bottom":
                    {
                        Cursor = Cursors.SizeNS;
                        break;
                    }
                default:
                    break;
            }
        }

        private void NavigationToggle_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {

            // Closes the drawer only when it is open and the click falls outside the toggle
            // button; a click on the toggle is left to the button itself.
            if (NavigationDrawer.IsOpened && VisualTreeHelper.HitTest(NavigationToggleButton, Mouse.GetPosition(NavigationToggleButton)) == null)
            {
                NavigationDrawer.IsOpened = false;
            }
        }
    }
}
