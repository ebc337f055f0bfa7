/*
 * Holds the settings for a replayer view. These are toggles for auto-play, navigation, the hand
 * list, the HUD and a compact mode, plus the HUD profile to use. Each property just reads or
 * writes its backing field, with no validation or change notification.
 */
using System.Runtime.CompilerServices;
using ZenreVex.Config;
using ZenreVex.Model;

namespace ZenreVex.Replayer
{
    public class ReplayerViewOptions
    {
        /// <summary>
        /// AutoPlay and IsMini start false explicitly, and the other flags also default to false.
        /// </summary>
        private bool _autoPlay = false;
        private bool _showNavigation;
        private bool _showHandList;
        private bool _showHud;
        /// <summary>
        /// HudProfile starts null until something assigns it.
        /// </summary>
        private HudProfile _hudProfile = null;
        private bool _isMini = false;

        public bool AutoPlay { [MethodImpl(MethodImplOptions.NoInlining)] get => _autoPlay; [MethodImpl(MethodImplOptions.NoInlining)] set => _autoPlay = value; }
        public bool ShowNavigation { [MethodImpl(MethodImplOptions.NoInlining)] get => _showNavigation; [MethodImpl(MethodImplOptions.NoInlining)] set => _showNavigation = value; }
        public bool ShowHandList { [MethodImpl(MethodImplOptions.NoInlining)] get => _showHandList; [MethodImpl(MethodImplOptions.NoInlining)] set => _showHandList = value; }
        public bool ShowHud { [MethodImpl(MethodImplOptions.NoInlining)] get => _showHud; [MethodImpl(MethodImplOptions.NoInlining)] set => _showHud = value; }
        /// <summary>
        /// Nothing here links HudProfile to ShowHud. A profile may be set while the HUD is hidden,
        /// so readers must handle null.
        /// </summary>
        public HudProfile HudProfile { [MethodImpl(MethodImplOptions.NoInlining)]  get => _hudProfile; [MethodImpl(MethodImplOptions.NoInlining)] set => _hudProfile = value; }
        public bool IsMini { [MethodImpl(MethodImplOptions.NoInlining)] get => _isMini; [MethodImpl(MethodImplOptions.NoInlining)] set => _isMini = value; }
    }
}
