// Stand-in for the company's licence/update server, which cannot be had. It speaks ClientServerCommon's own
// protocol on 127.0.0.1: the RSA key exchange, then the encrypted requests of the client, and the update file
// on the file port. As a licence server stand-in it always refuses: no trial, no subscription, no serial.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Threading;
using System.Threading.Tasks;
using ClientServerCommon;
using Common;
using ProtoBuf;

namespace LicenseServerStandIn
{
    public class LicenseServer : IDisposable
    {
        private const string Refused = "This licence server stand-in grants no licence.";

        private readonly StandInSettings _settings;
        private readonly string _folder;
        private readonly TcpListener _listener;
        private readonly TcpListener _fileListener;
        private readonly RSACryptoServiceProvider _serverCryptor = new RSACryptoServiceProvider();
        private readonly ConcurrentDictionary<Guid, RSACryptoServiceProvider> _clientEncryptors =
            new ConcurrentDictionary<Guid, RSACryptoServiceProvider>();
        private readonly CancellationTokenSource _stop = new CancellationTokenSource();

        /// <param name="port">Port of the requests (0: any free port).</param>
        /// <param name="filePort">Port of the update file (0: any free port).</param>
        /// <param name="folder">Folder holding standin.json and update.zip.</param>
        public LicenseServer(int port, int filePort, string folder)
        {
            _folder = folder;
            _settings = StandInSettings.Load(Path.Combine(folder, "standin.json"));
            _listener = new TcpListener(IPAddress.Loopback, port);
            _fileListener = new TcpListener(IPAddress.Loopback, filePort);
        }

        public int Port => ((IPEndPoint) _listener.LocalEndpoint).Port;

        public int FilePort => ((IPEndPoint) _fileListener.LocalEndpoint).Port;

        public void Start()
        {
            _listener.Start();
            _fileListener.Start();
            Task.Run(() => AcceptLoop(_listener, AnswerRequest));
            Task.Run(() => AcceptLoop(_fileListener, AnswerFileRequest));
        }

        public void Dispose()
        {
            _stop.Cancel();
            _listener.Stop();
            _fileListener.Stop();
        }

        private async Task AcceptLoop(TcpListener listener, Action<NetworkStream> answer)
        {
            while (!_stop.IsCancellationRequested)
            {
                TcpClient client;
                try
                {
                    client = await listener.AcceptTcpClientAsync(_stop.Token);
                }
                catch (Exception) when (_stop.IsCancellationRequested)
                {
                    return;
                }

                _ = Task.Run(() =>
                {
                    using (client)
                    using (var stream = client.GetStream())
                    {
                        try
                        {
                            answer(stream);
                        }
                        catch (Exception e)
                        {
                            Console.Error.WriteLine("Request dropped: " + e.Message);
                        }
                    }
                });
            }
        }

        private static byte[] ReadBlock(Stream stream)
        {
            int length = stream.ReadLengthPrefix();
            var data = new byte[length];
            stream.ReadExactly(data, 0, length);
            return data;
        }

        // The file port: a length-prefixed LastUpdateFileRequest, answered by the length and bytes of update.zip.
        private void AnswerFileRequest(NetworkStream stream)
        {
            Serializer.NonGeneric.TryDeserializeWithLengthPrefix(new MemoryStream(ReadBlock(stream)),
                PrefixStyle.Base128, new TypeResolver(TypeIdHelper.GetType), out object packet);
            if (packet is LastUpdateFileRequest)
            {
                stream.WriteWithLengthPrefix(File.ReadAllBytes(Path.Combine(_folder, "update.zip")));
            }
        }

        // The request port: every block is encrypted with the transport key; the answer too. A packet that
        // gets no answer closes the connection.
        private void AnswerRequest(NetworkStream stream)
        {
            object packet = SymmetricCryptHelper.DecryptAndDeserialize(ReadBlock(stream),
                MessageSenderClient.TransportKey, MessageSenderClient.TransportIV);
            object answer = null;

            if (packet is AssymetricOpenedKeyRequest keyRequest)
                answer = OpenSession(keyRequest);
            else if (packet is EncryptedPacket encryptedPacket)
                answer = AnswerEncrypted(encryptedPacket);

            if (answer != null)
            {
                stream.WriteWithLengthPrefix(SymmetricCryptHelper.Encrypt(
                    ProtoHelper.SerializeWithLengthPrefix(answer, TypeIdHelper.GetTypeId(answer)),
                    MessageSenderClient.TransportKey, MessageSenderClient.TransportIV));
            }
        }

        private AssymetricOpenedKeyAnswer OpenSession(AssymetricOpenedKeyRequest request)
        {
            var clientEncryptor = AssymetricCryptHelper.GetPublicCryptor(request.Key);
            if (!request.Verify(clientEncryptor))
                return null;

            var sessionId = Guid.NewGuid();
            _clientEncryptors[sessionId] = clientEncryptor;
            return new AssymetricOpenedKeyAnswer
            {
                SessionId = sessionId,
                Key = AssymetricCryptHelper.ExportPublicKey(_serverCryptor)
            }.Sign(_serverCryptor);
        }

        private EncryptedPacket AnswerEncrypted(EncryptedPacket packet)
        {
            if (!_clientEncryptors.TryGetValue(packet.SessionId, out var clientEncryptor) ||
                !packet.Verify(clientEncryptor))
                return null;

            object answer = Answer(packet.DecryptData(_serverCryptor, EncryptedMessageSender.Salt), clientEncryptor);
            if (answer == null)
                return null;

            return EncryptedPacket.Encrypt(answer, packet.SessionId, clientEncryptor, EncryptedMessageSender.Salt)
                .Sign(_serverCryptor);
        }

        private object Answer(object request, RSACryptoServiceProvider clientEncryptor)
        {
            switch (request)
            {
                case VersionInfoRequest _:
                    return _settings.VersionInfo;

                case TrialInfoRequest _:
                    return new TrialInfoAnswer
                    {
                        EncryptedTrialInfo = clientEncryptor.Encrypt(
                            ProtoHelper.SerializeToBytes(new TrialInfo { IsActive = false, DateEnds = DateTime.Now }), false),
                        PurchaseUrl = _settings.PurchaseUrl
                    };

                case LicenseInfoRequest _:
                    return new LicenseInfoAnswer
                    {
                        SubscriptionInfoEncrypted = clientEncryptor.Encrypt(
                            ProtoHelper.SerializeToBytes(new SubscriptionInfo { IsActive = false, DateEnds = DateTime.Now }), false),
                        PurchasedPacksSerialized = ProtoHelper.SerializeToBytes(
                            new PurchasedPacksInfo(new List<string>(), new List<SubscribedPackInfo>())),
                        ExtendSubscriptionUrl = _settings.PurchaseUrl,
                        ChangeSubscriptionPlanUrl = _settings.PurchaseUrl
                    };

                case VerifySerialRequest _:
                    return new VerifySerialAnswer { IsSerialVerified = false, UnverifiedReason = Refused };

                case BetaSerialVerifyRequest _:
                    return new BetaSerialVerifyAnswer { IsActive = false, InactiveReason = Refused };

                case TableTitleDataRequest titleRequest:
                    // Not recognised: the title comes back with nothing read from it.
                    return new TableTitleData { TableTitle = titleRequest.TableTitle };

                default:
                    return null;
            }
        }
    }
}
