/*
 * Lists the kinds that the trailing tags mark as conditions or action parameters. No values are
 * assigned, so the members number from 0 upward in declaration order and end at 85. The two kinds
 * are interleaved rather than grouped, so a member's kind cannot be read from its numeric range.
 */
#pragma warning disable 1591
namespace ZenreVex.Model
{
    /// <summary>
    /// Each member carries an implicit int value. Inserting, removing or reordering a member
    /// renumbers every member after it, which changes the meaning of any such value stored or
    /// compared elsewhere. Appending after the last member keeps all existing values.
    /// </summary>
    public enum ActionParameters
    {
        /// <summary>
        /// Value 0, which is also the default of any ActionParameters field or variable that is
        /// never assigned.
        /// </summary>
        IsFirstNonFoldActionOnStreet,                   // condition
        IsLastNonFoldActionOnStreet,                    // condition
        IsInPositionToEveryone,                         // condition
        IsFirstPlayersActionOnStreet,                   // condition
        IsLastPlayersActionOnStreet,                    // condition
        /// <summary>
        /// Value 5. AmountInBBRight follows at 6, and most Left members are paired with a Right
        /// member exactly one higher.
        /// </summary>
        AmountInBBLeft,                                 // actionparameter
        AmountInBBRight,                                // actionparameter
        AmountToPotLeft,                                // actionparameter
        AmountToPotRight,                               // actionparameter
        AmountToInitialPotLeft,                         // actionparameter
        AmountToInitialPotRight,                        // actionparameter
        AmountInMLeft,                                  // actionparameter
        AmountInMRight,                                 // actionparameter
        AmountToPrevActionLeft,                         // actionparameter
        AmountToPrevActionRight,                        // actionparameter
        /// <summary>
        /// Value 15, a condition placed between action-parameter pairs, so the values of each tag
        /// do not form one contiguous range.
        /// </summary>
        IsHeroByNickname,                               // condition
        PotBeforeActionLeft,                            // actionparameter
        PotBeforeActionRight,                           // actionparameter
        StacksizeToInitPotLeft,                         // actionparameter
        StacksizeToInitPotRight,                        // actionparameter
        StacksizeInBBLeft,                              // actionparameter
        StacksizeInBBRight,                             // actionparameter
        StacksizeInMLeft,                               // actionparameter
        StacksizeInMRight,                              // actionparameter
        /// <summary>
        /// Value 24 starts the effective-stack members, which run in Left/Right pairs through
        /// EffStacksizeToPotRight at 33.
        /// </summary>
        EffStacksizeInBBLeft,                           // actionparameter
        EffStacksizeInBBRight,                          // actionparameter
        EffStacksizeInMLeft,                            // actionparameter
        EffStacksizeInMRight,                           // actionparameter
        EffStacksizeToInitPotLeft,                      // actionparameter
        EffStacksizeToInitPotRight,                     // actionparameter
        EffStacksizeToPrevActionLeft,                   // actionparameter
        EffStacksizeToPrevActionRight,                  // actionparameter
        EffStacksizeToPotLeft,                          // actionparameter
        EffStacksizeToPotRight,                         // actionparameter
        OnlyAllin,                                      // condition
        ExcludeAllin,                                   // condition
        IsReg,                                          // condition
        IsFish,                                         // condition
        IsFishOrAtLeast2RegsLeft,                       // condition
        /// <summary>
        /// Values 39 to 42 are two Left/Right pairs. They follow the run of conditions from
        /// OnlyAllin at 34 to IsFishOrAtLeast2RegsLeft at 38.
        /// </summary>
        EffStacksizeAmongVpipedInBBLeft,                // actionparameter
        EffStacksizeAmongVpipedInBBRight,               // actionparameter
        EffStacksizeAmongVpipedInMLeft,                 // actionparameter
        EffStacksizeAmongVpipedInMRight,                // actionparameter
        /// <summary>
        /// Value 43. Unlike its neighbours, it has no trailing kind tag; IsRaisePossible follows at
        /// 44.
        /// </summary>
        ExcludeRegVsFish,
        IsRaisePossible,                                // condition
        IsHeroLeftInHand,                               // condition
        IsNotHeroByNickname,                            // condition
        PossibleCallRangeInBBLeft,                      // actionparameter
        PossibleCallRangeInBBRight,                     // actionparameter
        PossibleRaiseRangeInBBLeft,                     // actionparameter
        PossibleRaiseRangeInBBRight,                    // actionparameter
        /// <summary>
        /// Value 51. None of the PossibleBetAmount...Left members has a Right partner, so
        /// PossibleCallRangeInMLeft takes 52, and the Left-plus-one rule cannot be assumed for
        /// every Left member.
        /// </summary>
        PossibleBetAmountInBBLeft,                      // actionparameter - amount for the bet
        PossibleCallRangeInMLeft,                       // actionparameter
        PossibleCallRangeInMRight,                      // actionparameter
        PossibleRaiseRangeInMLeft,                      // actionparameter
        PossibleRaiseRangeInMRight,                     // actionparameter
        PossibleBetAmountInMLeft,                       // actionparameter - amount for the bet
        PossibleCallRangeToPotLeft,                     // actionparameter
        PossibleCallRangeToPotRight,                    // actionparameter
        PossibleRaiseRangeToPotLeft,                    // actionparameter
        PossibleRaiseRangeToPotRight,                   // actionparameter
        PossibleBetAmountToPotLeft,                     // actionparameter - amount for the bet
        PossibleCallRangeToInitialPotLeft,              // actionparameter
        PossibleCallRangeToInitialPotRight,             // actionparameter
        PossibleRaiseRangeToInitialPotLeft,             // actionparameter
        PossibleRaiseRangeToInitialPotRight,            // actionparameter
        PossibleBetAmountToInitialPotLeft,              // actionparameter - amount for the bet
        PossibleCallRangeToPrevActionLeft,              // actionparameter
        PossibleCallRangeToPrevActionRight,             // actionparameter
        PossibleRaiseRangeToPrevActionLeft,             // actionparameter
        PossibleRaiseRangeToPrevActionRight,            // actionparameter
        PossibleBetAmountToPrevActionLeft,              // actionparameter - amount for the bet
        /// <summary>
        /// Values 72 to 75 are four conditions in a row, ending with IsOutOfPositionToEveryone.
        /// </summary>
        IsCallAllinPossible,                            // condition
        IsCallNotAllinPossible,                         // condition
        IsRaiseNotAllinPossible,                        // condition
        IsOutOfPositionToEveryone,                      // condition
        /// <summary>
        /// BetSizeToEffStackLeft and BetSizeToEffStackRight take 76 and 77, followed by four
        /// conditions at 78 to 81.
        /// </summary>
        BetSizeToEffStackLeft,                          // actionparameter
        BetSizeToEffStackRight,                         // actionparameter
        IsFirstRaiseOnStreet,                           // condition
        IsInPositionPostflopToAllVpiped,                // condition
        IsOutOfPositionPostflopToAllVpiped,             // condition
        IsFirstRaiseOnStreetPossible,                   // condition
        PossibleCallRangeToEffStacksizeLeft,            // actionparameter
        PossibleCallRangeToEffStacksizeRight,           // actionparameter
        PossibleRaiseRangeToEffStacksizeLeft,           // actionparameter
        /// <summary>
        /// Last member, value 85; a member appended below it would take 86.
        /// </summary>
        PossibleRaiseRangeToEffStacksizeRight,          // actionparameter
    }
}
#pragma warning restore 1591
