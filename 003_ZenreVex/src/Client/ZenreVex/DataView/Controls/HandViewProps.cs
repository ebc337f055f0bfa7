using System.Collections.Generic;
using System.Runtime.CompilerServices;
using ZenreVex.Common.Controls;
using ZenreVex.Config;
using ZenreVex.DataView.Controls;
using ZenreVex.DataView.HandList;
using ZenreVex.Model;
using ZenreVex.ParseAndProcess;
using ZenreVex.Poker;

namespace ZenreVex.DataView
{
    public class HandIdViewProps
    {
        public int HandId;

        public string PlayerInFocus;

        public FilterGroup Group;

        public HandViewOptions Options;

        public HandViewContext Context = new HandViewContext();

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static HandIdViewPropsBuilder Create(int handId)
        {
            return new HandIdViewPropsBuilder(handId);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<HandIdViewProps> FromHandIds(IEnumerable<int> handIds, System.Func<HandIdViewPropsBuilder, HandIdViewPropsBuilder> build)
        {
            return System.Linq.Enumerable.ToList(
                System.Linq.Enumerable.Select(handIds, x => build.Invoke(Create(x)).Build()));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public HandViewProps ToHandViewInfo(Hand hand)
        {
            return new HandViewProps
            {
                Hand = hand,
                PlayerInFocus = PlayerInFocus ?? Context?.IFocusedPlayerProvider?.GetFocusedPlayer(hand).Nickname,
                Group = Group,
                Options = Options,
                Context = Context
            };
        }
    }

    public partial class HandIdViewPropsBuilder
    {
        private HandIdViewProps _props;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public HandIdViewPropsBuilder Player(IFocusedPlayerProvider iFocusedPlayerProvider)
        {
            if (iFocusedPlayerProvider != null)
            {
                _props.Context.IFocusedPlayerProvider = iFocusedPlayerProvider;
            }
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public HandIdViewPropsBuilder Player(string nickname)
        {
            _props.PlayerInFocus = nickname;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public HandIdViewPropsBuilder NoteGroups(List<NoteGroup> noteGroups)
        {
            _props.Context.NoteGroups = noteGroups;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public HandIdViewPropsBuilder Filter(int filterId)
        {
            _props.Context.FilterId = filterId;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public HandIdViewPropsBuilder Group(FilterGroup filterGroup)
        {
            _props.Group = filterGroup;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public HandIdViewProps Build()
        {
            return _props;
        }
    }

    public class HandViewProps
    {
        public Hand Hand;

        public string PlayerInFocus;

        public FilterGroup Group;

        public HandViewOptions Options;

        public HandViewContext Context = new HandViewContext();

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static HandViewPropsBuilder Create(Hand hand)
        {
            return new HandViewPropsBuilder(hand);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public HandViewProps WithReplayerHandListProvider(IReplayerHandListProvider replayerHandListProvider)
        {
            Context.ReplayerHandListProvider = replayerHandListProvider;
            return this;
        }
    }

    public partial class HandViewPropsBuilder
    {
        private readonly HandViewProps _props;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public HandViewPropsBuilder NoteGroups(List<NoteGroup> noteGroups)
        {
            _props.Context.NoteGroups = noteGroups;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public HandViewPropsBuilder Player(NicknameRoom player)
        {
            _props.PlayerInFocus = player.Nickname;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public HandViewPropsBuilder Player(string nickname)
        {
            _props.PlayerInFocus = nickname;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public HandViewPropsBuilder Player(IFocusedPlayerProvider iFocusedPlayerProvider)
        {
            if (iFocusedPlayerProvider != null)
            {
                _props.Context.IFocusedPlayerProvider = iFocusedPlayerProvider;
            }
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public HandViewPropsBuilder Group(FilterGroup group)
        {
            _props.Group = group;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public HandViewPropsBuilder AssignReplayer(bool value = true)
        {
            _props.Options.AssignReplayer = value;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public HandViewPropsBuilder Config(ConfigHandView config)
        {
            _props.Context.Config = config;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public HandViewPropsBuilder Filter(int filterId)
        {
            _props.Context.FilterId = filterId;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public HandViewPropsBuilder DisplayDatePlayed(bool value = true)
        {
            _props.Options.DisplayDatePlayed = value;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public HandViewProps Build()
        {
            return _props;
        }
    }
}
