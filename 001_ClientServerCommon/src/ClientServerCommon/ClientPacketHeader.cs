/*
 * Protobuf contract for a packet header that carries a host name, fingerprint, optional serial and
 * session id, and a list of pack ids, with member tags 1–5 fixing the wire fields.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace ClientServerCommon
{
    [ProtoContract]
    public class ClientPacketHeader
    {
        [ProtoMember(1)] public string HostName;

        [ProtoMember(2)] public Guid? Serial;

        [ProtoMember(3)] public string FingerPrint;

        [ProtoMember(4)] public Guid? SessionId;

        [ProtoMember(5)] public List<string> PacksIds;

        public ClientPacketHeader()
        {
        }

        /// <summary>
        /// Fingerprint and host name are required and throw ArgumentNullException when null;
        /// serial, session id and the pack list may be null.
        /// </summary>
        public ClientPacketHeader(string fingerPrint, Guid? serial, Guid? sessionId, string hostName,
            List<string> packsIds)
        {
            if (fingerPrint == null) throw new ArgumentNullException(nameof(fingerPrint));
            if (hostName == null) throw new ArgumentNullException(nameof(hostName));
            HostName = hostName;
            Serial = serial;
            FingerPrint = fingerPrint;
            SessionId = sessionId;
            PacksIds = packsIds;
        }

        /// <summary>
        /// Throws when SessionId is unset and names the packet's runtime type in the message, so
        /// packet must be non-null in that case.
        /// </summary>
        public void VerifySessionId(object packet)
        {
            if (SessionId == null)
                throw new InvalidOperationException("SessionId should not be null in " + packet.GetType().Name);
        }
    }
}
