using System;
using Common;

namespace ZenreVex.PopupHudEditor
{
    public enum MessageType
    {
        TableStyleApplied
    }

    /// <summary>Something an editor view model (e.g. a table cell) tells the view models above it.</summary>
    public interface IMessageReceiver
    {
        void OnMessage(MessageEventArgs message);
    }

    /// <summary>A message from a view model of the editor to the view models above it.</summary>
    public class MessageEventArgs : EventArgs
    {
        public MessageEventArgs(MessageType type)
        {
            Type = type;
        }

        public MessageType Type { get; }

        public bool Handled { get; set; }

        /// <summary>Hands the message to the receivers along the Parent chain of the source, nearest first, until one handles it.</summary>
        public void BubbleUp(object source)
        {
            for (var item = (source as IHasParent)?.Parent; item != null && !Handled; item = (item as IHasParent)?.Parent)
            {
                (item as IMessageReceiver)?.OnMessage(this);
            }
        }
    }
}
