/*
 * Splits a file's lines into hand-history blocks separated by blank lines, returning each block as
 * a StringBuilder of its lines joined by newlines, together with the list of those lines. MoveNext
 * pulls lines from a line enumerator, skips header lines recognised by UnnecessaryStrokesHelper
 * before a block starts, and drops blocks shorter than five lines. Current and CurrentHhStrokes
 * are replaced on every call, so ToHhStrokesEnumeration pairs them straight after each MoveNext.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Common;
using ZenreVex.Poker;
using ZenreVex.ParseAndProcess;
using ClientServerCommon;

namespace ZenreVex.Import
{
    public partial class HhFromFileEnumerator : IEnumerator<StringBuilder>
    {
        private readonly string mFileName;
        /// <summary>
        /// When null, MoveNext reports no more blocks.
        /// </summary>
        private IEnumerator<string> mStrokesEnumerator;
        public StringBuilder _current = null;
        /// <summary>
        /// Lines of the block last returned by MoveNext. Each call creates a new list, so HhStrokes
        /// yielded earlier keep their own lines.
        /// </summary>
        public List<string> CurrentHhStrokes;

        public void Dispose()
        {
            mStrokesEnumerator?.Dispose();
        }

        public StringBuilder Current => _current;

        object System.Collections.IEnumerator.Current => Current;

        public bool MoveNext()
        {
            CurrentHhStrokes = new List<string>();
            StringBuilder newHh = new StringBuilder();
            bool firstHhStrokeFound = false;
            string newStroke;
            while (true)
            {
                if (mStrokesEnumerator != null && mStrokesEnumerator.MoveNext())
                {
                    if (string.IsNullOrWhiteSpace(mStrokesEnumerator.Current))
                    {
                        if (CurrentHhStrokes.Count > 0)
                        {
                            // Blocks under five lines are discarded at a blank line. For example,
                            // a three-line block is cleared and scanning goes on, while a
                            // five-line block is returned.
                            if (CurrentHhStrokes.Count < 5)
                            {
                                CurrentHhStrokes.Clear();
                                newHh.Clear();
                                continue;
                            }

                            _current = newHh;
                            return true;
                        }

                        // Blank lines before any content are skipped, so a run of blank lines
                        // never yields an empty block.
                        continue;
                    }

                    // Header lines are dropped only until the first line is kept in this call.
                    // After that, no line is tested against the header prefixes.
                    if (!firstHhStrokeFound)
                    {
                        if (UnnecessaryStrokesHelper.IsStrokeUnnecessary(mStrokesEnumerator.Current))
                            continue;
                        firstHhStrokeFound = true;
                    }

                    newStroke = mStrokesEnumerator.Current.Trim().RemoveBOM();
                    // The separator goes before every line but the first, so the text has no
                    // leading or trailing newline.
                    if (CurrentHhStrokes.Count > 0)
                        newHh.Append("\n");
                    newHh.Append(newStroke);

                    CurrentHhStrokes.Add(newStroke);
                    continue;
                }

                // At end of input, any collected block is returned whatever its size, because the
                // five-line minimum is checked only when a blank line is read.
                if (CurrentHhStrokes.Count > 0)
                {
                    _current = newHh;
                    return true;
                }

                _current = null;
                return false;
            }
        }

        public void Reset()
        {
            // Releases the current line enumerator and starts again from the top of the file
            // through FileHelper.GetLinesEnumeratorShared.
            mStrokesEnumerator.Dispose();
            mStrokesEnumerator = FileHelper.GetLinesEnumeratorShared(mFileName);
        }

        public IEnumerable<HhStrokes> ToHhStrokesEnumeration()
        {
            while (MoveNext())
            {
                if (Current == null)
                    continue;

                yield return new HhStrokes { Hh = Current, Strokes = CurrentHhStrokes };
            }
        }
    }

    public class HhStrokes
    {
        public StringBuilder Hh;
        public List<string> Strokes;
    }

    public static class UnnecessaryStrokesHelper
    {
        /// <summary>
        /// True when the line begins with one of the four header prefixes below.
        /// </summary>
        public static bool IsStrokeUnnecessary(string str)
        {
            if (str.StartsWith("*******"))
                return true;

            if (str.StartsWith("File:"))
                return true;

            if (str.StartsWith("Game #"))
                return true;

            if (str.StartsWith("#Game"))
                return true;

            return false;
        }

        /// <summary>
        /// Changes the given list in place and returns that same list. The list must hold at least
        /// one line.
        /// </summary>
        public static List<string> RemoveFirstIfUnnecessary(List<string> strokes)
        {
            if (IsStrokeUnnecessary(strokes[0]))
                strokes.RemoveAt(0);

            return strokes;
        }

        /// <summary>
        /// Only the start of the whole text is tested, so the first line alone decides whether
        /// RemoveFirstStroke is applied.
        /// </summary>
        public static string RemoveFirstIfUnnecessary(string hh)
        {
            if (IsStrokeUnnecessary(hh))
                return hh.RemoveFirstStroke();
            return hh;
        }
    }
}
