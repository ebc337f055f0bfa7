/*
 * Sends packets to a server over an encrypted, signed channel, either as requests that expect an
 * answer or as one-way posts. RequestKey makes a new RSA key pair and sends its public half. From
 * a verified answer it keeps the server's key as the encryptor and stores the returned session id
 * in the shared header. Request and Post rely on that session id and both keys: each outgoing
 * packet is encrypted with the encryptor and signed with the decryptor. Request also verifies and
 * decrypts the answer. The UntilConnected variants treat a failed call as a lost connection,
 * renegotiate keys until that works, then send again.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Security.Cryptography;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.ApplicationInsights;
using ProtoBuf;
using Gurock.SmartInspect;

namespace ClientServerCommon
{
    public partial class EncryptedMessageSender : IEncryptedMessageSender
    {
        /// <summary>
        /// Default header given to packets that arrive without one; RequestKey writes the session
        /// id into it, so it must be set before RequestKey runs or Header.SessionId throws.
        /// </summary>
        private ClientPacketHeader _header;
        private readonly MessageSenderClient _messageSenderClient;
        private readonly Session _session;
        private readonly TelemetryClient _telemetryClient;

        /// <summary>
        /// Local key pair: its public half goes to the server, and it signs outgoing packets and
        /// decrypts answers.
        /// </summary>
        private RSACryptoServiceProvider _decryptor = null;
        /// <summary>
        /// Built from the key in the server's answer; it encrypts outgoing packets and verifies the
        /// signatures on answers.
        /// </summary>
        private RSACryptoServiceProvider _encryptor = null;
        private Guid _sessionId;
        /// <summary>
        /// Passed unchanged to every Encrypt and DecryptData call in this class.
        /// </summary>
        private byte[] _salt;
        public ClientPacketHeader Header
        {
            get {
                return _header;
            }

            set {
                _header = value;
            }
        }

        public RSACryptoServiceProvider Decryptor { get {
                return _decryptor;
        } }

        public RSACryptoServiceProvider Encryptor { get { return _encryptor; } }
        /// <summary>
        /// Tries once on a pool thread; only after a failure does it signal the loss, call
        /// RequestKey until one call succeeds, and then signal the reconnect.
        /// </summary>
        public async Task RequestKeyUntilConnectedAsync(IConnectionObserver observer)
        {
            if(!await Task<bool>.Factory.StartNew(() => RequestKey()))
            {
                observer?.OnConnectionLost();

                while (! await Task<bool>.Factory.StartNew(() => RequestKey()));

                observer?.OnReconnected();
            }
        }

        /// <summary>
        /// Blocking twin of RequestKeyUntilConnectedAsync with the same notify-and-retry order.
        /// </summary>
        public void RequestKeyUntilConnected(IConnectionObserver observer)
        {
            if (!RequestKey())
            {
                observer?.OnConnectionLost();

                while (!RequestKey());

                observer?.OnReconnected();
            }
        }

        public async Task<bool> RequestKeyAsync()
        {
            return await Task<bool>.Factory.StartNew(() => RequestKey());
        }
        public bool RequestKey()
        {
            Stopwatch keyRequestStopwatch;

            keyRequestStopwatch = Stopwatch.StartNew();

            try
            {
                // A fresh key pair on every call, so a reconnect replaces both keys.
                _decryptor = new RSACryptoServiceProvider();
                byte[] privateKey = AssymetricCryptHelper.ExportPublicKey(_decryptor);
                // The request carries the new public key and is signed with the same new pair.
                var asssymKeyAnswer = _messageSenderClient.Request<AssymetricOpenedKeyAnswer>(new AssymetricOpenedKeyRequest
                {
                    Header = Header,
                    Key = privateKey
                }.Sign(_decryptor));

                // A null answer skips to the failure telemetry at the end and returns false.
                if (asssymKeyAnswer != null)
                {
                    _encryptor = AssymetricCryptHelper.GetPublicCryptor(asssymKeyAnswer.Key);
                    // The answer must be signed by the key it carries; otherwise its session id is
                    // not adopted.
                    if (asssymKeyAnswer.Verify(_encryptor))
                    {
                        _sessionId = asssymKeyAnswer.SessionId;
                        // Packets that later receive the shared Header carry this id.
                        Header.SessionId = _sessionId;
                        _session.WatchString("SessionId", _sessionId.ToString());
                        _telemetryClient?.TrackRequest("AssymetricOpenedKeyRequest", DateTime.Now,
                            keyRequestStopwatch.Elapsed, null, true);

                        return true;
                    }
                    else
                    {
                        _telemetryClient?.TrackEvent("Failed to decrypt received public key");
                        _telemetryClient?.TrackRequest("AssymetricOpenedKeyRequest", DateTime.Now,
                            keyRequestStopwatch.Elapsed, null, false);
                        return false;
                    }
                }
            }
            catch (IOException e)
            {
                // Both catches log and fall through to return false instead of throwing, so
                // callers only see the boolean.
                _session.LogException("Can't get public key due to timeout", e);
            }
            catch (Exception e)
            {
                _session.LogException("can't get public key", e);
            }
            _telemetryClient?.TrackRequest("AssymetricOpenedKeyRequest", DateTime.Now,
                keyRequestStopwatch.Elapsed, null, false);
            return false;
        }

        /// <summary>
        /// Catches only IO and socket errors; others propagate. A null answer triggers key
        /// renegotiation and a recursive retry, whether it comes from such an error or from a
        /// failed signature check. Each lost connection adds one level of recursion.
        /// </summary>
        public async Task<TAnswer> RequestUntilConnectedAsync<TAnswer>(IRequestClientPacket<TAnswer> packet, IConnectionObserver observer)
        {
            TAnswer answer = default(TAnswer);

            try
            {
                answer = await RequestAsync(packet);
            }
            catch (Exception e) when (e is IOException || e is System.Net.Sockets.SocketException)
            {
            }

            if(answer == null)
            {
                observer?.OnConnectionLost();
                await RequestKeyUntilConnectedAsync(observer);
                observer?.OnReconnected();
                return await RequestUntilConnectedAsync(packet, observer);
            }

            return answer;
        }

        /// <summary>
        /// Same retry logic as the async version, looping with goto instead of recursion.
        /// </summary>
        public TAnswer RequestUntilConnected<TAnswer>(IRequestClientPacket<TAnswer> packet, IConnectionObserver observer)
        {
            TAnswer answer = default(TAnswer);
        retry:
            try
            {
                answer = Request<TAnswer>(packet);
            }
            catch (Exception e) when (e is IOException || e is System.Net.Sockets.SocketException)
            {
            }

            if (answer != null)
                return answer;

            observer?.OnConnectionLost();
            RequestKeyUntilConnected(observer);
            observer?.OnReconnected();
            goto retry;
        }
        

        public async Task<TAnswer> RequestAsync<TAnswer>(IRequestClientPacket<TAnswer> packet)
        {
            return await Task<TAnswer>.Factory.StartNew(() => Request(packet));
        }

        public TAnswer Request<TAnswer>(IRequestClientPacket<TAnswer> packet)
        {
            if (packet.Header == null)
            {
                packet.Header = Header;
            }

            var keyRequestStopwatch = Stopwatch.StartNew();

            try
            {

                _session.IncCounter("R." + packet.GetType().Name);
                _session.LogObject(Level.Verbose, "R." + packet.GetType(), packet);
                // Encrypt then sign: the payload is encrypted with the server's key, and the
                // envelope is signed with the local key.
                var encryptedPacket = EncryptedPacket.Encrypt(packet, _sessionId, _encryptor, _salt);
                encryptedPacket = encryptedPacket.Sign(_decryptor);

                var receivedData = _messageSenderClient.Request(encryptedPacket);
                // A non-EncryptedPacket reply throws InvalidCastException, which escapes because
                // only IOException is caught.
                var receivedPackage = (EncryptedPacket)receivedData;
                // A failed signature check returns default rather than throwing, and the
                // UntilConnected callers treat that as a lost connection.
                if (receivedPackage.Verify(_encryptor))
                {
                    TAnswer decryptPacket = (TAnswer) receivedPackage?.DecryptData(_decryptor, _salt);
                    keyRequestStopwatch.Stop();
                    if (decryptPacket != null)
                    {
                        _session.IncCounter("A." + decryptPacket.GetType().Name);
                        _session.LogObject(Level.Verbose, "A." + decryptPacket.GetType().Name, decryptPacket);
                        // The measured time covers encryption, the round trip and decryption,
                        // because the stopwatch stops only after DecryptData.
                        _session.WatchInt(Level.Verbose, "Request Time (ms)",
                            (int) keyRequestStopwatch.Elapsed.TotalMilliseconds);
                    }
                    return decryptPacket;
                }
                else
                {
                    return default(TAnswer);
                }

            }
            catch (IOException e)
            {
                _session.LogException("Timeout reached in EncryptedMessageSender.Request", e);
                // Rethrown after logging so RequestUntilConnected and its async twin can catch it
                // and reconnect.
                throw;
            }
        }

        /// <summary>
        /// Runs the same header, encrypt and sign steps as Request, but reads no answer, so nothing
        /// is verified or decrypted.
        /// </summary>
        public void Post(IClientPacket packet)
        {
            EncryptedPacket encryptedPacket;
            if (packet.Header == null)
            {
                packet.Header = Header;
            }

            _session.IncCounter("R." + packet.GetType().Name);
            _session.LogObject(Level.Verbose, "R." + packet.GetType(), packet);
            encryptedPacket = EncryptedPacket.Encrypt(packet, _sessionId, _encryptor, _salt);
            encryptedPacket = encryptedPacket.Sign(_decryptor);
            _messageSenderClient.Post(encryptedPacket);
        }
    }
}
