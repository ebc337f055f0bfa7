/*
 * Keeps the configured game type options as a lazily loaded, serializable singleton and answers
 * lookups over them: by option id, by exact game type for popup and HUD profile ids, and by
 * subtype relations between game types. Default builds a starting set of eight options covering
 * cash, tourney, cap and limit games, each for 3-10 players and for heads-up. The profile event
 * handlers recompute RequiresProfilesDialog from whether any option still references the affected
 * profile id. UpdateRequiresPopupDialog saves only when that flag actually changes value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Common;
using ZenreVex.Config;
using ZenreVex.Poker;
using ProtoBuf;
using Range = ZenreVex.Common.Range;

namespace ZenreVex.Model
{
    [Serializable]
    [Config]
    [ViewModel(typeof(ConfigGameTypesViewModel))]
    [ProtoContract]
    public partial class ConfigGameTypes : SingleFileObject<ConfigGameTypes>, IHasDefault<ConfigGameTypes>
    {
        private static ConfigGameTypes _i;
        /// <summary>
        /// The getter loads and caches the instance on first read. The setter replaces the cached
        /// instance, and assigning null makes the next read load again.
        /// </summary>
        public static ConfigGameTypes I { [MethodImpl(MethodImplOptions.NoInlining)]get { return _i ?? (_i = new ConfigGameTypes().Load()); } [MethodImpl(MethodImplOptions.NoInlining)]set { _i = value; } }

        /// <summary>
        /// Every lookup below enumerates this list directly, so it must be non-null before any of
        /// them is called.
        /// </summary>
        [ProtoMember(1)] public List<GameTypeOption> GameTypes; // public for serialization

        [ProtoMember(2)] public bool RequiresProfilesDialog;
        [ProtoMember(3)] public ExpirableList<GameTypeOption> PreviousGameTypesInPopup = new ExpirableList<GameTypeOption>();
        [ProtoMember(4)] public ExpirableList<GameTypeOption> PreviousGameTypesInHud = new ExpirableList<GameTypeOption>();

        [MethodImpl(MethodImplOptions.NoInlining)]
        public GameTypeOption GetGameType(int gameTypeOptionId)
        {
            // Returns null when no option has the id. If ids repeat, the earliest option in list
            // order wins.
            return GameTypes.FirstOrDefault(x => x.Id == gameTypeOptionId);
        }

        /// <summary>
        /// The filter is deferred, so each enumeration re-reads GameTypes and reflects later edits
        /// to the list.
        /// </summary>
        public IEnumerable<GameTypeOption> CashGameTypes { [MethodImpl(MethodImplOptions.NoInlining)]get { return GameTypes.Where(x => x.GameType.IsCash); } }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public GameTypeOption GetGameTypeOrThrow(int gameTypeOptionId)
        {
            // Turns GetGameType's null result into an exception that carries the requested id.
            var gameTypeOption = GetGameType(gameTypeOptionId);

            if (gameTypeOption == null)
                throw new InvalidOperationException($"Gametype with id = {gameTypeOptionId} not found");

            return gameTypeOption;
        }

        /// <summary>
        /// Null when the list is empty.
        /// </summary>
        public GameTypeOption FirstGameType { [MethodImpl(MethodImplOptions.NoInlining)]get { return GameTypes.FirstOrDefault(); } }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IEnumerable<GameTypeOption> GetSubtypes(GameTypeOption gameTypeOption)
        {
            // Keeps options whose game type IsSubtypeOf the given option's type. This is the
            // reverse direction of GetParentGametypes.
            return GameTypes.NotEqual(gameTypeOption).Where(x => x.GameType.IsSubtypeOf(gameTypeOption.GameType));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IEnumerable<GameType> GetParentGametypes(GameType gameType)
        {
            // The method group gameType.IsSubtypeOf receives each configured type as its argument,
            // so this keeps the types that the given type counts as a subtype of.
            return GameTypes.Select(y => y.GameType).NotEqual(gameType).Where(gameType.IsSubtypeOf);
        }

        #region Filter

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsGameTypeIdValid(int id)
        {
            // Same test as GetGameType returning non-null.
            return GameTypes.Any(x => x.Id == id);
        }

        #endregion

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetPopupProfileId(GameType gameType)
        {
            // Matches by GameType.Equals and takes the first hit. It returns 0 when no option has
            // this game type.
            var gt = GameTypes.FirstOrDefault(x => x.GameType.Equals(gameType));

            if (gt == null)
                return 0;

            return gt.PopupProfileId;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetHudProfileId(GameType gameType)
        {
            // Same lookup as GetPopupProfileId, but it reads HudProfileId.
            var gt = GameTypes.FirstOrDefault(x => x.GameType.Equals(gameType));

            if (gt == null)
                return 0;

            return gt.HudProfileId;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public GameTypeOption NewGameTypeOptionUniqueId()
        {
            // Passes every existing id so the generated short id differs from them all. Only Id is
            // set, and the option is not added to GameTypes.
            return new GameTypeOption { Id = IdHelper.GenerateUniqueShortId(GameTypes.ToList(x => x.Id)) };
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpdateRequiresPopupDialog(bool value)
        {
            // The early return skips the Save call when the flag would not change.
            if (RequiresProfilesDialog == value)
                return;

            RequiresProfilesDialog = value;
            Save();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ConfigGameTypes Default()
        {
            // Ids 1-4 use Range(3, 10) and ids 5-8 use Range(2, 2). Tourney entries also clear
            // IsCash, and cap and limit entries clear IsNoLimitOrPotLimit. Only the 3-10 limit
            // option gets explicit FishRegOption ranges, the heads-up options get an empty
            // FishRegOption, and the other 3-10 options get null.
            return new ConfigGameTypes
            {
                GameTypes = new List<GameTypeOption>
                {
                    new GameTypeOption(1, "NL Cash 3-10 max", new GameType { PlayersInHandRange = new Range(3, 10) }, "defaul", "default", null),
                    new GameTypeOption(2, "Tourney 3-10 max", new GameType { IsTourney = true, IsCash = false, PlayersInHandRange = new Range(3, 10) }, "defaul", "default", null),
                    new GameTypeOption(3, "Cap 3-10 max", new GameType { IsCap = true, IsNoLimitOrPotLimit = false, PlayersInHandRange = new Range(3, 10) }, "defaul", "default", null),
                    new GameTypeOption(4, "Limit 3-10 max", new GameType { IsNoLimitOrPotLimit = false, IsLimit = true, PlayersInHandRange = new Range(3, 10) }, "defaul", "default", new FishRegOption { LimpRange = new Range(0,2), VpipRange = new Range(20,40), PfrRange = new Range(15,30), VpipPfrDifference = new Range(0,15)}),

                    new GameTypeOption(5, "NL Cash HU", new GameType { PlayersInHandRange = new Range(2, 2) }, "defaul", "default", new FishRegOption()),
                    new GameTypeOption(6, "Tourney HU", new GameType { IsTourney = true, IsCash = false, PlayersInHandRange = new Range(2, 2) }, "defaul", "default", new FishRegOption()),
                    new GameTypeOption(7, "Cap HU", new GameType { IsCap = true, IsNoLimitOrPotLimit = false, PlayersInHandRange = new Range(2, 2) }, "defaul", "default", new FishRegOption()),
                    new GameTypeOption(8, "Limit HU", new GameType { IsNoLimitOrPotLimit = false, IsLimit = true, PlayersInHandRange = new Range(2, 2) }, "defaul", "default",  new FishRegOption())
                }
            };
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void popupInfo_Deleted(PopupProfile obj)
        {
            // Example: profile 5 is deleted while options reference 1 and 2. Any returns false, so
            // the flag becomes true and is saved.
            UpdateRequiresPopupDialog(!GameTypes.Any(y => obj.Id == y.PopupProfileId));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void popupInfo_NameChanged(PopupProfile obj)
        {
            UpdateRequiresPopupDialog(!GameTypes.Any(y => obj.Id == y.PopupProfileId));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void popupInfo_Created(Common.MultiEntityClonedEventArgs<PopupProfile> x)
        {
            // Checks the clone's id, so a freshly cloned profile that no option references yet
            // sets the flag to true.
            UpdateRequiresPopupDialog(!GameTypes.Any(y => x.Clon.Id == y.PopupProfileId));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void hudProfile_NameChanged(HudProfile obj)
        {
            // The HUD handlers use the same update as the popup handlers but compare against
            // HudProfileId, so both profile kinds drive the same single flag.
            UpdateRequiresPopupDialog(!GameTypes.Any(y => obj.Id == y.HudProfileId));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void hudProfile_Deleted(HudProfile obj)
        {
            UpdateRequiresPopupDialog(!GameTypes.Any(y => obj.Id == y.HudProfileId));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void hudProfile_Created(Common.MultiEntityClonedEventArgs<HudProfile> x)
        {
            UpdateRequiresPopupDialog(!GameTypes.Any(y => x.Clon.Id == y.HudProfileId));
        }
    }
}
