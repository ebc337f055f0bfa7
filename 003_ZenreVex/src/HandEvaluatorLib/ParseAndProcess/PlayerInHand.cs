/*
 * Holds one player's state for a single poker hand. FromParsedData builds the instance from
 * PlayerParsedData and copies or defaults only some of the values. Every other property stays at
 * its default until other code fills it in as the hand is processed or scored. The Initial,
 * Dynamic and Final attributes group the members, so each Log method can write one group to a
 * SmartInspect session through LogObjectByAttrtibutes. Equals(string) and ToString both use
 * Nickname, so a player can be matched against a plain nickname string.
 */
using ZenreVex.Common;
using ZenreVex.DataModel;
using ZenreVex.Poker;
using System;
using System.Collections.Generic;

namespace ZenreVex.ParseAndProcess
{
    /// <summary>
    /// Класс, содержащий в себе информацию об игроке в руке
    /// </summary>
    public partial class PlayerInHand : IEquatable<string>
    {
        // [Initial] - параметры, не изменяющиеся в течение раздачи
        // [Dynamic] - параметры, изменяющиеся в течение раздачи
        // [Final] - параметры, которые расчитываются в конце раздачи

        [Initial]
        public string Nickname { get; set; }

        /// <summary>
        /// Has no storage of its own and is read from PocketCards each time, so assigning
        /// PocketCards later changes this value too.
        /// </summary>
        [Initial]
        public bool IsCardsKnown => PocketCards != null;

        [Final]
        public bool WentToSd { get; set; }

        [Initial]
        public PocketCards PocketCards { get; set; }

        [Initial]
        public double InitialStacksize { get; set; }

        [Initial]
        public double InitialStacksizeInBB { get; set; }

        [Initial]
        public double InitialStacksizeInM { get; set; }

        [Initial]
        public double EffInitialStacksize { get; set; }

        [Initial]
        public double EffInitialStacksizeInBB { get; set; }

        [Initial]
        public double EffInitialStacksizeInM { get; set; }

        [Initial]
        public double StacksizeOnHandsEnd { get; set; }

        [Initial]
        public double EffInitialStackVsHero { get; set; }

        [Initial]
        public double EffInitialStackVsHeroInBB { get; set; }

        [Initial]
        public double EffInitialStackVsHeroInM { get; set; }

        [Initial]
        public double EffStackAmongNextPlayers { get; set; }

        [Initial]
        public double EffStackAmongNextPlayersInBB { get; set; }

        [Initial]
        public double EffStackAmongNextPlayersInM { get; set; }

        [Final]
        public Positions EstimatedPositionInNextHand { get; set; }

        [Dynamic]
        public double UncalledBet { get; set; }

        [Dynamic]
        public bool DidVpip { get; set; }

        [Dynamic]
        public bool FoldedBeforeShowdown { get; set; }

        [Initial]
        public Positions Position { get; set; }

        [Initial]
        public int SeatNmb { get; set; }

        /// <summary>
        /// Изначальная позиция относительно хиро.
        /// Если хиро на Button, то у BB позиция = 1. Если же хиро на UTG, то 5
        /// </summary>
        [Initial]
        public int PositionIndex { get; set; }

        [Initial]
        public int PreflopCardsNmb { get; set; }

        [Dynamic]
        public Streets LastActionStreet { get; set; }

        [Dynamic]
        public Streets LastSeenStreet { get; set; }              

        [Dynamic]
        public Dictionary<Streets, string> ActionStamps { get; set; }

        [Final]
        public bool IsWinner { get; set; }

        [Initial]
        public bool IsHero { get; set; }

        [Initial]
        public bool IsInPositionToHeroInNextHand { get; set; }
        
        [Final]
        public bool IsInPosistionToHeroPreflopNextHand { get; set; }

        [Initial]
        public bool IsReg { get; set; }

        /// <summary> Увидел ли ход флопа </summary>
        [Dynamic]
        public bool SawFlop { get; set; }

        [Dynamic]
        public int BetRaiseCount { get; set; }

        [Dynamic]
        public int CallCount { get; set; }

        [Dynamic]
        public int CallFoldCount { get; set; }
        
        [Initial]
        public bool IsInPositionToHero { get; set; }
        
        [Initial]
        public bool IsInPosistionToHeroPreflop { get; set; }

        [Initial]
        public bool IsSittingOut { get; set; }

        [Initial]
        public bool PostedBigBlindFirst { get; set; }

        [Initial]
        public bool PostedSmallBlindFirst { get; set; }

        [Initial]
        public bool PostedBigBlindOutOfQueue { get; set; }

        [Initial]
        public bool PostedSmallBlindOutOfQueue { get; set; }
        
        /// <summary>
        /// Although tagged Final, this is already set by FromParsedData and is read by
        /// EffInvestmentInHand.
        /// </summary>
        [Final]
        public double ReturnedBet { get; set; }

        [Final]
        public double EstimatedInitialStackInNextHand { get; set; }

        [Final]
        public double EstimatedInitialStackInNextHandInBB { get; set; }

        [Final]
        public double EstimatedInitialStackInNextHandInM { get; set; }

        [Final]
        public double EstimatedEffInitialStackInNextHand { get; set; }

        [Final]
        public double EstimatedEffInitialStackInNextHandInBB { get; set; }

        [Final]
        public double EstimatedEffInitialStackInNextHandInM { get; set; }

        [Dynamic]
        public double? EffStackOnFirstAction { get; set; }

        [Dynamic]
        public double? EffStackAmongVpipedOnFirstAction  { get; set; }

        /// <summary>
        /// Фолднул ли игрок во время турна или ривера
        /// </summary>
        [Dynamic]
        public bool IsFolded { get; set; }

        [Dynamic]
        public bool OpenRaisedPreflop { get; set; }

        [Dynamic]
        public bool CalledOpenRaisePreflop { get; set; }

        [Dynamic]
        public bool Did3betPreflop { get; set; }

        [Dynamic]
        public bool Called3betPreflop { get; set; }

        [Dynamic]
        public bool WasHuOnFlop { get; set; }

        [Final]
        public double AmountWonInHand { get; set; }
        
        [Final]
        public double AmountWonFromHero { get; set; }

        [Dynamic]
        public double InvestmentInHand { get; set; }

        /// <summary>
        /// Computed on every read, for example InvestmentInHand 10 with ReturnedBet 4 gives 6. It
        /// carries none of the Initial, Dynamic or Final attributes.
        /// </summary>
        public double EffInvestmentInHand => InvestmentInHand - ReturnedBet;

        [Final]
        public double? AllInEvInHand { get; set; }

        [Final]
        public double AllInEvDiff { get; set; }

        [Final]
        public double RakePaid { get; set; }

        [Final]
        public double PotWonAtSd { get; set; }

        [Final]
        public double MaxPotToWin { get; set; }

        [Final]
        public double? WinAllInChance { get; set; }

        /// <summary>
        /// Declared as a public field rather than a property, unlike the other Initial members.
        /// </summary>
        [Initial]
        public bool IsFirstToActInHand;
        
        [Final]
        public Streets? AllinStreet { get; set; }

        /// <summary>
        /// Carries no Initial, Dynamic or Final attribute.
        /// </summary>
        public Streets? AlmostAllinStreet { get; set; }

        [Final]
        public PlayerHandTournamentInfo TournamentInfo { get; set; }

        [Dynamic]
        public PreflopActionRows PreflopActionRow { get; set; }

        [Dynamic]
        public PostflopActionRows FlopActionRow { get; set; }
        [Dynamic]
        public PostflopActionRows TurnActionRow { get; set; }
        [Dynamic]
        public PostflopActionRows RiverActionRow { get; set; }

        [Dynamic]
        public PreflopActionFacing PreflopActionFacing { get; set; }

        [Dynamic]
        public bool IsInPositionFlop { get; set; }

        [Dynamic]
        public bool IsOutOfPositionFlop { get; set; }
        
        /// <summary>
        /// Carries no Initial, Dynamic or Final attribute.
        /// </summary>
        public BaseStats BaseStats { get; set; }

        [Initial]
        public bool IsDealer { get; set; }

        /// <summary>
        /// Создаем обьект класса информации об игроке.
        /// </summary>
        public static PlayerInHand FromParsedData(PlayerParsedData data)
        {
            // PocketCards may be null here, and then IsCardsKnown is false and ListCards is null.
            var player = new PlayerInHand()
            {
                Nickname = data.Nickname,
                InitialStacksize = data.Stacksize,
                SeatNmb = data.SeatNmb,
                PocketCards = data.PocketCards,
                IsHero = data.IsHero
            };

            // Each nullable parsed value falls back to 0 or false, so a value missing from the
            // parse looks the same afterward as an explicit zero or false.
            player.ReturnedBet = data.ReturnedBet ?? 0;
            player.IsSittingOut = data.IsSittingOut ?? false;
            player.PostedSmallBlindFirst = data.PostedSmallBlind ?? false;
            player.PostedBigBlindFirst = data.PostedBigBlind ?? false;
            player.PostedBigBlindOutOfQueue = data.PostedBigBlindOutOfQueue ?? false;
            player.PostedSmallBlindOutOfQueue = data.PostedSmallBlindOutOfQueue ?? false;
            player.PotWonAtSd = data.PotWonAtSd ?? 0;
            // Tournament data is converted by PlayerHandTournamentInfo's own factory, and what it
            // does with a null input is decided there.
            player.TournamentInfo = PlayerHandTournamentInfo.FromParsedData(data.TournamentInfo);
            // ActionStamps, Position and the stack-in-BB and stack-in-M values are not assigned
            // here and stay at their defaults until other code sets them.
            player.AmountWonInHand = data.AmountWon ?? 0;

            return player;
        }

        /// <summary>
        /// The null-conditional operator returns null instead of throwing when PocketCards is
        /// absent.
        /// </summary>
        [Initial]
        public List<Card> ListCards => PocketCards?.ListCards;

        /// <summary>
        /// True if any one of the four blind flags is set, because the checks together act as a
        /// plain OR whose order does not change the result.
        /// </summary>
        public bool PostedAnyBlind
        {
            get
            {
                if (PostedBigBlindOutOfQueue) return true;
                if (PostedSmallBlindOutOfQueue) return true;
                if (PostedSmallBlindFirst) return true;
                return PostedBigBlindFirst;
            }
        }

        #region Methods
        /// <summary>
        /// Получение строки (например, XKo/2c3h), в которой указано действие игрока на конкретном стрите
        /// </summary>
        public string GetActionStamp(Streets street)
        {
            // Callers must assign ActionStamps first, because calling TryGetValue on a null
            // dictionary throws. A street with no entry leaves stamp null, so the method returns
            // null instead of throwing.
            ActionStamps.TryGetValue(street, out string stamp);

            return stamp;
        }
        #endregion

        #region Loggers

        /// <summary>
        /// Занесение изначального состояния игрока 
        /// в отчет для логгирования
        /// </summary>  
        public void LogInitialState(Gurock.SmartInspect.Session ses)
        {
            // The "[Initial]" suffix marks this entry, while the dynamic and final entries use the
            // bare nickname as their title.
            ses.LogObjectByAttrtibutes(Nickname + "[Initial]", this, typeof(InitialAttribute));
        }

        /// <summary>
        /// Занесение промежуточного состояния игрока
        /// в отчет для логгирования
        /// </summary>   
        public void LogDynamicState(Gurock.SmartInspect.Session ses)
        {            
            // Only members tagged Dynamic are passed as the filter, so this can be called
            // repeatedly during the hand to record progress.
            ses.LogObjectByAttrtibutes(Nickname, this, typeof(DynamicAttribute));
        }

        /// <summary>
        /// Занесение финального статуса игрока в отчет для логгирования
        /// </summary>
        public void LogFinalState(Gurock.SmartInspect.Session ses)
        {
            // Uses the Final attribute as the filter and should be called after end-of-hand values
            // such as IsWinner and AmountWonInHand are filled in.
            ses.LogObjectByAttrtibutes(Nickname, this, typeof(FinalAttribute));
        }

        public void LogFullObject(Gurock.SmartInspect.Session ses)
        {            
            // Unlike the other three loggers, this calls LogExtensions.LogObject directly with two
            // null arguments instead of an attribute type.
            LogExtensions.LogObject(ses, Nickname, this, null, null);
        }
        #endregion

        public bool Equals(string other)
        {
            // Uses string ==, which is an ordinal, case-sensitive comparison, so "Bob" does not
            // match "bob". A null argument matches only when Nickname is also null.
            return other == Nickname;
        }

        public override string ToString()
        {
            // Returns Nickname as is, which can be null if it was never set.
            return Nickname;
        }
    }
}
