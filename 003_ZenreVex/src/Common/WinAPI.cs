/*
 * Declares serializable Win32-style value types: a rectangle stored as four integer edges and a
 * point stored as X and Y, each with a constructor that sets every field.
 */
using System;
using System.Windows.Interop;


namespace ZenreVex.Common
{
    /// <summary>
    /// Represents a Windows rectangle.
    /// </summary>
    [Serializable()]
    public struct RECT
    {
        /// <summary>
        /// Edges are absolute coordinates, not width and height, and nothing checks that Right is
        /// at least Left.
        /// </summary>
        public int Left;
        public int Top;
        public int Right;
        public int Bottom;

        public RECT(int left, int top, int right, int bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }
    }

    [Serializable()]
    public struct POINT
    {
        public int X;
        public int Y;

        public POINT(int x, int y)
        {
            X = x;
            Y = y;
        }
    }
}
