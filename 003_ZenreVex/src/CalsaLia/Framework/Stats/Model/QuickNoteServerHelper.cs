/*
 * Pairs a note group identifier with the quick notes that belong to it.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using ZenreVex.Common;
using Newtonsoft.Json;
using Npgsql;
using ProtoBuf;

namespace ZenreVex.Model
{
    public class NoteGroupQuickNotes
    {
        public Guid GroupId;
        /// <summary>
        /// Starts empty, never null.
        /// </summary>
        public List<QuickNote> QuickNotes = new List<QuickNote>();
    }
}
