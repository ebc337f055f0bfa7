/*
 * A fluent builder for ReplayerViewProps. Each method applies one change to the held _props
 * through Change and returns the builder, so that calls can be chained. Build then hands back
 * _props.
 */
using System;
using System.Runtime.CompilerServices;
using ZenreVex.DataView;
using ZenreVex.Model;

namespace ZenreVex.Replayer
{
    public partial class ReplayerViewPropsBuilder
    {
        private ReplayerViewProps _props;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ReplayerViewPropsBuilder Hand(HandViewProps hand)
        {
            return Change(x => x.CurrentHand = hand);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ReplayerViewPropsBuilder ShowHud(bool value = true)
        {
            return Change(x => x.Options.ShowHud = value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ReplayerViewPropsBuilder HudProfile(HudProfile hudProfile)
        {
            return Change(x => x.Options.HudProfile = hudProfile);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ReplayerViewPropsBuilder EditorsPreview(bool value = true)
        {
            return Change(x => x.Context.IsEditorsPreview = value);
        }

        /// <summary>
        /// These getters have side effects: merely reading either property sets its option to true,
        /// and neither can set it back to false.
        /// </summary>
        public ReplayerViewPropsBuilder IsMini { [MethodImpl(MethodImplOptions.NoInlining)] get => Change(x => x.Options.IsMini = true); }
        public ReplayerViewPropsBuilder AutoPlay { [MethodImpl(MethodImplOptions.NoInlining)] get => Change(x => x.Options.AutoPlay = true); }

        /// <summary>
        /// Every builder step goes through this method, which invokes the action on _props
        /// immediately rather than deferring it until Build.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] public ReplayerViewPropsBuilder Change(Action<ReplayerViewProps> action) { action.Invoke(_props); return this; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ReplayerViewProps Build()
        {
            return _props;
        }
    }
}
