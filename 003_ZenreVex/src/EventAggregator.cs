/*
 * Declares Prism event types and their payload classes for notes, quick notes and unchecked hand
 * counts. Code obtains an event through the aggregator by type, as in
 * EventAggregator.GetEvent<T>(). A publisher and its subscribers meet only by using the same
 * class. Each payload is a plain holder of public fields with no checks.
 */
using System;
using System.Runtime.CompilerServices;
using ZenreVex.DataModel;
using ZenreVex.Poker;
using Microsoft.Practices.Prism.Events;
namespace ZenreVex.DataView
{
    /// <summary>
    /// Each event class adds nothing to CompositePresentationEvent. Its type alone is the key that
    /// links publishers and subscribers, and the generic argument fixes the payload they exchange.
    /// </summary>
    public class UserNotedHand : CompositePresentationEvent<HandNotedEventArgs>
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public UserNotedHand()
        {
        }
    }

    public class NotesOnStatSaved : CompositePresentationEvent<NotesSavedEventArgs>
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public NotesOnStatSaved()
        {
        }
    }

    public class QuickNoteAdded : CompositePresentationEvent<QuickNoteAddedEventArgs>
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public QuickNoteAdded()
        {
        }
    }

    public class PlayerNotesSaved : CompositePresentationEvent<PlayerNotes>
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public PlayerNotesSaved()
        {
        }
    }

    public class UncheckedHandsCountChanged : CompositePresentationEvent<UncheckedHandsCountChangedEventArgs>
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public UncheckedHandsCountChanged()
        {
        }
    }

    /// <summary>
    /// All fields are public and unset by the constructor, so publishers must fill them. Here
    /// NoteGroupId is an int, while QuickNoteAddedEventArgs uses a Guid field of the same name.
    /// </summary>
    public class NotesSavedEventArgs
    {
        public NicknameRoom Player;

        public PlayerNotes PlayerNotes;

        public Guid TagGuid;

        public int FilterId;

        public int NoteGroupId;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public NotesSavedEventArgs()
        {
        }
    }

    public class QuickNoteAddedEventArgs
    {
        public Guid NoteGroupId;

        public NicknameRoom Player;

        public Note Note;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public QuickNoteAddedEventArgs()
        {
        }
    }
}
