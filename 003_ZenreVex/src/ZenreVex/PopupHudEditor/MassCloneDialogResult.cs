/*
 * Holds the options chosen in a mass-clone dialog and derives the name for each cloned filter from
 * its source name. Custom-filter mode is checked first, so it wins when both mode flags are set.
 * That mode adds the prefix, replacement and suffix, while parameter mode appends a text for each
 * position, stack or player-count setting left off its default.
 */
using System;
using ZenreVex.Common;
using ZenreVex.Model;
using ZenreVex.Poker;
using Range = ZenreVex.Common.Range;

namespace ZenreVex.PopupHudEditor
{
    public class MassCloneDialogResult
    {
        /// <summary>
        /// Defaults to true, so the parameter naming path is used unless the dialog clears it.
        /// </summary>
        public bool CloneByParameters = true;
        public Positions PlayerPosition;
        public Positions VillainPosition;
        public Range EffStackOnFirstActionRange = Range.ZeroToInf;
        public bool IsEffStackAmongVpiped;
        public Range PlayersCount = new Range(2, 10);
        public bool IsStacksizeInBB;
        public bool ApplyDisplayConditions;

        public bool CloneByCustomFilter;
        public Filter CustomFilter;
        public string Suffix;
        public string Prefix;
        public bool AddPrefix => !string.IsNullOrWhiteSpace(Prefix);
        public bool AddSuffix => !string.IsNullOrWhiteSpace(Suffix);
        public string SubstringToReplace;
        /// <summary>
        /// Both texts must be non-blank, so replacing a substring with empty text is never applied.
        /// </summary>
        public bool ReplaceString => !string.IsNullOrWhiteSpace(SubstringToReplace) && !string.IsNullOrWhiteSpace(ReplaceStringValue);
        public string ReplaceStringValue;
        public bool OverwriteExistingFiltersWithSameName;

        public string GetNewFilterName(string name)
        {
            string nameForCloning;

            if (CloneByCustomFilter)
            {
                if (AddPrefix || AddSuffix || ReplaceString)
                {
                    // Null parts render as empty text, e.g. Prefix "New ", name "BTN", no suffix
                    // gives "New BTN".
                    return $"{(AddPrefix ? Prefix : null)}{(ReplaceString ? name.Replace(SubstringToReplace, ReplaceStringValue) : name)}{(AddSuffix ? Suffix : null)}";
                }
                // Custom mode with no prefix, suffix or replacement throws instead of returning
                // the unchanged name.
                throw new InvalidOperationException("Trying to get NewNameFunc when MassCloneDialogViewModel has validation errors");
            }
            if (CloneByParameters)
            {
                // Appending to null yields the appended text alone; if no condition adds anything,
                // name + null returns name unchanged.
                nameForCloning = null;
                if (PlayerPosition != default(Positions) && PlayerPosition != Positions.All)
                {
                    nameForCloning += $" {PlayerPosition.ToStringRepresentation()}";
                }
                if (VillainPosition != default(Positions) && VillainPosition != Positions.All)
                {
                      nameForCloning += $" vs {VillainPosition.ToStringRepresentation()}";
                }
                if (!EffStackOnFirstActionRange.IsZeroToInf)
                {
                    nameForCloning += $", stack {EffStackOnFirstActionRange.ToStringRounded()}{(IsStacksizeInBB ? "bb" : "M")}";
                }
                if (!PlayersCount.IsFrom2To10)
                {
                    nameForCloning += $", players {PlayersCount.ToStringRounded()}";
                }

                return name + nameForCloning;
            }
            throw new InvalidOperationException($"Mass clone dialog result both {nameof(CloneByParameters)} and {nameof(CloneByCustomFilter)} are false");
        }
    }
}
