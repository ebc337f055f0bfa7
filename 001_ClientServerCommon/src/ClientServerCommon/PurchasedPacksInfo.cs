using System.Collections.Generic;

namespace ClientServerCommon
{
    public partial class PurchasedPacksInfo
    {
        /// <summary>For protobuf-net, which needs a parameterless constructor to read the packet.</summary>
        private PurchasedPacksInfo()
        {
            PurchasedPacksIds = new List<string>();
            SubscribedPacks = new List<SubscribedPackInfo>();
        }
    }
}
