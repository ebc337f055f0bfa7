/*
 * Holds old postflop-diagram display settings: three color strings, a font size, three marker
 * flags and a width. Its value Equals returns false for null and compares every field except
 * DiagramWidth.
 */
using System;
using ProtoBuf;
using System.Xml.Serialization;
using System.Runtime.CompilerServices;

namespace ConvertFrom2_0Lib.Old
{
    [Serializable]
    public partial class ConfigPostflopDiagram : IEquatable<ConfigPostflopDiagram>, IOldConvert<ZenreVex.Config.ConfigPostflopDiagram>
    {
        public string Background;
        public string Foreground;
        public string GroupBarBackground;
        public double FontSize;
        public bool IsMarkerDefault;
        public bool IsMarkerUnderlined;
        public bool IsMarkerColored;

        /// <summary>
        /// Left out of XML serialization and out of Equals, so two configs that differ only in
        /// width count as equal, and the width is not kept in XML.
        /// </summary>
        [XmlIgnore]
        public double DiagramWidth;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Equals(ConfigPostflopDiagram other)
        {
            if ((other == null) || (this.Background != other.Background) || (this.Foreground != other.Foreground) || (this.GroupBarBackground != other.GroupBarBackground) || (this.FontSize != other.FontSize) || (this.IsMarkerDefault != other.IsMarkerDefault) || (this.IsMarkerColored != other.IsMarkerColored) || (this.IsMarkerUnderlined != other.IsMarkerUnderlined))
            {
                return false;
            }
            return true;
        }
    }
}
