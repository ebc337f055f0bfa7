/*
 * Watches characters fed one at a time for any of a set of trigger strings, and runs a trigger's
 * action when its whole string has been seen. Triggers stay sorted by first character. A parallel
 * array of those characters is rebuilt on every change, for ContainsFirst to scan. Check follows
 * one candidate at a time, and fired or expired triggers are removed. Reset must run before the
 * first Check, as a new set is not yet waiting on a start and has no candidate.
 */
using System;
using System.Collections.Generic;
using Common;

namespace ZenreVex.ParseAndProcess
{
    public class StringTriggersSet
    {
        /// <summary>
        /// Holds Triggers' first characters in the same order, so index i here matches Triggers[i].
        /// </summary>
        private char[] _allFirstTriggerChars;
        private bool _isWaitingOnStart;
        private StringTrigger _justCheckingTrigger;
        private List<StringTrigger> Triggers;
        private int _maxLength;
        public char MaxChar;
        public bool HasTriggers => Triggers?.Count > 0;

        public void AddTriggers(List<StringTrigger> triggers)
        {
            Triggers = triggers;
            Triggers.SortBy(x => x.FirstChar);
            FillAllFirstTriggerChars();
        }

        public void AddTrigger(string triggerString, int initialIndex, int? maxLengthToCheck, Action action)
        {
            if (Triggers == null)
                Triggers = new List<StringTrigger>();
            Triggers.Add(new StringTrigger
            {
                InitialIndex = initialIndex,
                MaxLengthToCheck = maxLengthToCheck,
                OnTrigged = action,
                TriggerString = triggerString,
            });
            Triggers.SortBy(x => x.FirstChar);
            FillAllFirstTriggerChars();
        }

        public void Check(char c, int currentIndex)
        {
            while (true)
            {
                if (_isWaitingOnStart)
                {
                    if (!ContainsFirst(c))
                    {
                        CheckLength(currentIndex);
                        return;
                    }
                    _isWaitingOnStart = false;
                    // Only the trigger at the index IndexOf gives for c is followed. Of several
                    // triggers sharing a first character, just that one can match at this
                    // position.
                    _justCheckingTrigger = Triggers[_allFirstTriggerChars.IndexOf(c)];
                    if (_justCheckingTrigger.TriggerString.Length == 1)
                    {
                        RemoveTrigger(_justCheckingTrigger);
                        _justCheckingTrigger.OnTrigged.Invoke();
                    }
                    else
                        _justCheckingTrigger.HitLength = 1;
                }
                else
                {
                    if (_justCheckingTrigger.TriggerString[_justCheckingTrigger.HitLength] != c)
                    {
                        _justCheckingTrigger.HitLength = 0;
                        _justCheckingTrigger = null;
                        _isWaitingOnStart = true;
                        // On a mismatch the same character is tried again as a possible start.
                        // With trigger "ab" and input a, a, b, the second a fails against b and
                        // restarts the match, and b then completes it.
                        continue;
                    }
                    else
                    {
                        _justCheckingTrigger.HitLength++;
                        if (_justCheckingTrigger.HitLength == _justCheckingTrigger.TriggerString.Length)
                        {
                            // Removing before invoking means the trigger is not matched again, and
                            // the set goes back to waiting on a start.
                            RemoveTrigger(_justCheckingTrigger);
                            _justCheckingTrigger.OnTrigged.Invoke();
                        }
                    }
                }
                CheckLength(currentIndex);
                break;
            }
        }

        public void RemoveTrigger(StringTrigger trigger)
        {
            Triggers.Remove(trigger);
            _isWaitingOnStart = true;
            FillAllFirstTriggerChars();
        }

        public void CheckLength(int currentIndex)
        {
            if (currentIndex < _maxLength)
                return;
            // A trigger with no MaxLengthToCheck never passes this test, since comparing with a
            // null int? gives false. Example: InitialIndex 10 and MaxLengthToCheck 5 give
            // _maxLength 15, and at index 15 the trigger is dropped.
            if (Triggers.RemoveAll(x => currentIndex - x.InitialIndex >= x.MaxLengthToCheck) > 0)
                FillAllFirstTriggerChars();
        }

        public bool ContainsFirst(char c)
        {
            // MaxChar is the largest first character and the array ascends. So c cannot be present
            // if it is above MaxChar, or if it falls below an entry before any match.
            if (c > MaxChar)
                return false;

            var arr = _allFirstTriggerChars;
            for (var i = 0; i < arr.Length; i++)
            {
                var arrC = arr[i];
                if (c < arrC)
                    return false;
                if (arrC == c)
                    return true;
            }

            return false;
        }

        private void FillAllFirstTriggerChars()
        {
            if (Triggers.Count == 0)
            {
                _allFirstTriggerChars = null;
                return;
            }
            _allFirstTriggerChars = new char[Triggers.Count];
            _maxLength = int.MaxValue;
            for (var i = 0; i < Triggers.Count; i++)
            {
                var trigger = Triggers[i];
                _allFirstTriggerChars[i] = trigger.FirstChar;
                if (trigger.MaxLengthToCheck != null && trigger.InitialIndex + trigger.MaxLengthToCheck.Value < _maxLength)
                    _maxLength = trigger.InitialIndex + trigger.MaxLengthToCheck.Value;
            }
            MaxChar = _allFirstTriggerChars[_allFirstTriggerChars.Length - 1];
        }

        public void Reset()
        {
            _isWaitingOnStart = true;
            FillAllFirstTriggerChars();
            foreach (var trigger in Triggers)
                trigger.HitLength = 0;
        }
    }

    public class StringTrigger
    {
        public Action OnTrigged;
        public string TriggerString;
        public int InitialIndex;
        public int? MaxLengthToCheck;
        public int HitLength;
        public char FirstChar => TriggerString[0];
    }
}
