/*
 * Plain serializable record of one color marker: an id, a color string, a description and a reg
 * flag.
 */
using System;

namespace ConvertFrom2_0Lib.Old
{
    [Serializable]
    public class ColorMarker
    {
        public Guid Id;

        public string Color;

        public string Description;

        public bool IsReg;
    }
}
