/*
 * Defines protobuf-serialized data shapes for a filter model. These are a hand-strength filter
 * whose cells are keyed by integer id and referenced from a text expression, per-street player and
 * pot details, per-street action lists, named entities and a numeric range. HandStrengthFilter
 * relies on protobuf callbacks: before deserialization PreflopRange is cleared, and afterwards
 * IsFullPreflopRange is recomputed from it. Several of its derived properties count a cell only
 * when its id appears as a whole number in SystemStr.
 */
namespace ConvertFrom2_0Lib.Old
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Text.RegularExpressions;
    
    using Common;
    
    using ZenreVex;
    using ZenreVex.Poker;
    
    using ProtoBuf;

    [ProtoContract]
    public class HandStrengthFilter
    {
        /// <summary>
        /// Resets PreflopRange so that a stream without field 2 leaves it null, which AfterDes then
        /// reads as a full range.
        /// </summary>
        [ProtoBeforeDeserialization]
        public void OnDes()
        {
            PreflopRange = null;
        }

        [ProtoAfterDeserialization]
        public void AfterDes()
        {
            // Full means null or every entry true, so {true,true} gives true and {true,false}
            // gives false. This overwrites any IsFullPreflopRange value read from field 3.
            IsFullPreflopRange = PreflopRange == null || !PreflopRange.Contains(false);
        }

        [ProtoMember(1)]
        public string Title
        {
            get;
            set;
        }
        [ProtoMember(2)]
        public bool[] PreflopRange
        {
            get;
            set;
        }
        [ProtoMember(3)]
        public bool IsFullPreflopRange
        {
            get;
            set;
        }
        [ProtoMember(4)]
        public string SystemStr
        {
            get;
            set;
        }
        [ProtoMember(5)]
        public Dictionary<int, HandStrengthFilterCell> DicId_HandStrengthCell
        {
            get;
            set;
        }
        [ProtoMember(6)]
        public Dictionary<int, string> DicId_Title
        {
            get;
            set;
        }
        /// <summary>
        /// Checks river, then turn, then flop, so a single river cell outranks any number of flop
        /// cells. A cell counts for a street if its HandValueStreet is that street or its board
        /// mask for that street is non-zero. An empty dictionary gives Undecided, and a null one
        /// throws.
        /// </summary>
        public Streets LastStreet()
        {
            if (DicId_HandStrengthCell.Count == 0)
                return Streets.Undecided;
            if (DicId_HandStrengthCell.Values.Any(x => x.HandValueStreet == Streets.River || (long)x.RiverBoardMask > 0L))
                return Streets.River;
            if (DicId_HandStrengthCell.Values.Any(x => x.HandValueStreet == Streets.Turn || (long)x.TurnBoardMask > 0L))
                return Streets.Turn;
            if (DicId_HandStrengthCell.Values.Any(x => x.HandValueStreet == Streets.Flop || (long)x.FlopBoardMask > 0L))
                return Streets.Flop;
            return Streets.Undecided;
        }
        
        public bool RequiresBoardHit
        {
            // The lookarounds match the key only as a whole number, so key 1 matches "1 and 2" but
            // not "12". Regex.IsMatch throws if SystemStr is null.
            get { return DicId_HandStrengthCell.Any(kv => kv.Value.RequeresBoardHit && Regex.IsMatch(SystemStr, @"(?<!\d)" + kv.Key.ToString() + @"(?!\d)")); }
        }
        
        public bool ContainsHandStrengthConditions
        {
            // Uses the same whole-number id test as RequiresBoardHit, but counts cells with a
            // non-zero HandValueMask.
            get { return DicId_HandStrengthCell.Any(kv => (long)kv.Value.HandValueMask > 0L && Regex.IsMatch(SystemStr, @"(?<!\d)" + kv.Key.ToString() + @"(?!\d)")); }
        }
        
        public bool IsPartialPreflopRange
        {
            // True only when the array holds at least one true and at least one false; null,
            // empty, all-true and all-false arrays all give false.
            get { return PreflopRange != null && PreflopRange.Any(x => x) && PreflopRange.Any(x => !x); }
        }
        
        public bool IsDefalut()
        {
            // Requires no expression text (null, empty or whitespace) together with a full preflop
            // range.
            return String.IsNullOrWhiteSpace(SystemStr) && IsFullPreflopRange;
        }
    }

    [Serializable]
    [ProtoContract]
    public class StreetDetails
    {
        private int playersLeft;
        private int playersRight;
        private double initialPotLeft;
        private double initialPotRight;

        [ProtoMember(1)]
        public int PlayersLeft
        {
            // Values of 2 or less are stored and read as 0, so setting 2 reads back 0 and setting
            // 3 reads back 3.
            get { return playersLeft > 2 ? playersLeft : 0; }
            set { playersLeft = value > 2 ? value : 0; }
        }
        
        [ProtoMember(2)]
        public int PlayersRight
        {
            get { return playersRight; }
            set { playersRight = value; }
        }
        
        [ProtoMember(3)]
        public double InitialPotLeft
        {
            get { return initialPotLeft; }
            set { initialPotLeft = value; }
        }
        
        [ProtoMember(4)]
        public double InitialPotRight
        {
            get { return initialPotRight; }
            set { initialPotRight = value; }
        }
        
        public bool IsDefault
        {
            get
            {
                // Because of the PlayersLeft mapping, this check fails only for values of 3 or
                // more.
                if (PlayersLeft > 2)
                    return false;
                if (PlayersRight < 10)
                    return false;
                if (!InitialPotLeft.IsAlmostZero(1e-05))
                    return false;
                // InitialPotRight must be within 1e-06 of -1, while InitialPotLeft only needs to
                // be within 1e-05 of zero.
                return InitialPotRight.IsAlmostEqual(-1.0, 1e-06);
            }
        }
    }

    [ProtoContract]
    public class StreetFilterOptions
    {
        [ProtoMember(1)]
        public Streets Street;
        
        [ProtoMember(2)]
        public StreetDetails StreetDetails;
        
        [ProtoMember(3)]
        public List<NestedList<ActionInFilter>> Actions;
        
        public bool HasAction()
        {
            // True if any nested list has at least one item; throws if Actions is null.
            return Actions.FirstOrDefault(list => list.List.Count > 0) != null;
        }
    }

    [Serializable]
    [ProtoContract]
    public class MultiEntity : ProtoObject, IComparable<MultiEntity>
    {
        private int id;
        private string name;
        private bool isBase;
        private string description;

        [ProtoMember(1)]
        public int Id
        {
            get { return id; }
            set { id = value; }
        }
        
        [ProtoMember(2)]
        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        
        [ProtoMember(3)]
        public bool IsBase
        {
            get { return isBase; }
            set { isBase = value; }
        }
        
        [ProtoMember(4)]
        public string Description
        {
            get { return description; }
            set { description = value; }
        }
        
        public bool IsLocked
        {
            // Returns true for every instance regardless of its state.
            get { return true; }
        }
        
        /// <summary>
        /// A null other sorts before this instance; a null Name on this instance throws.
        /// </summary>
        public int CompareTo(MultiEntity other)
        {
            if (other == null)
                return 1;
            return Name.CompareTo(other.Name);
        }
        
        public override string ToString()
        {
            return Name;
        }
    }

    [Serializable]
    [ProtoContract]
    public partial class Range : IEquatable<Range>
    {
        /// <summary>
        /// IsRequired makes protobuf write Left even when it is 0, whereas a zero Right is left out
        /// of the stream.
        /// </summary>
        [ProtoMember(1, IsRequired = true)]
        public double Left;
        
        [ProtoMember(2)]
        public double Right;

        public Range()
        {
        }
        
        public static Range ZeroToInf
        {
            // Each access builds a new instance spanning 0 to double.MaxValue, so changing the
            // returned object does not affect later calls.
            get { return new Range(0.0, double.MaxValue); }
        }
        
        public bool Equals(Range other)
        {
            // Both ends are compared within 0.0001, so a Left of 1.00005 equals 1.0. A null other
            // throws.
            return Math.Abs(other.Left - Left) < 0.0001 && Math.Abs(other.Right - Right) < 0.0001;
        }
    }
}
