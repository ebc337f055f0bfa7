using System.Collections.Generic;

namespace ZenreVex.DataModel
{
    public partial class NoteBoxData
    {
        /// <summary>
        /// A note holds no hands until NoteDocumentConverter adds the document's hands; protobuf-net runs this before it
        /// reads a stored note, so a note stored with no hands reads back with an empty list too.
        /// </summary>
        public NoteBoxData()
        {
            NotedHands = new List<NotedHand>();
        }
    }
}
