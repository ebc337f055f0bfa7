/*
 * Serializable badge entity that pairs a statistical expression with either an image or text, plus
 * border, background and font settings.
 */
using Common;
using ZenreVex.Common;
using ZenreVex.Config;
using ProtoBuf;

namespace ZenreVex.Model
{
    [ProtoContract]
    public class Badge : MultiEntity
    {
        [ProtoMember(1)]
        public StatisticalExpression StatisticalExpression;
        [ProtoMember(2)]
        public string ImageFileName;
        [ProtoMember(3)]
        public bool IsText;
        [ProtoMember(4)]
        public string Text;
        [ProtoMember(5)]
        public BorderOptions Border;
        [ProtoMember(6)]
        public string Background;
        [ProtoMember(7)]
        public FontOptions FontOptions;


        /// <summary>
        /// Joins the images directory and the file name with a backslash; a null ImageFileName
        /// gives the directory followed by a trailing backslash.
        /// </summary>
        public string ImageFilePath { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get { return Directories.Images + @"\" + ImageFileName; } }
    }
}
