using Common;

namespace ZenreVex.Import
{
    public partial class HhFromFileEnumerator
    {
        /// <summary>
        ///     Enumerates the hand histories of the file: blocks of lines between blank lines
        /// </summary>
        public HhFromFileEnumerator(string fileName)
        {
            mFileName = fileName;
            mStrokesEnumerator = FileHelper.GetLinesEnumeratorShared(fileName);
        }
    }
}
