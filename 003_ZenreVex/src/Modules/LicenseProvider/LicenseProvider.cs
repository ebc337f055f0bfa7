namespace ZenreVex
{
    using System.Linq;
    using System.Security.Cryptography;
    using ClientServerCommon;

    /// <summary>
    /// Holds the server's answers about the user's trial, subscription and packs (set by the Loader), and decides
    /// from them what the program may use (the limits on hands: LicenseProvider.Hits.cs).
    /// </summary>
    public partial class LicenseProvider
    {
        public static TrialInfoAnswer TrialInfoAnswer { get; set; }

        public static LicenseInfoAnswer LicenseInfoAnswer { get; set; }

        public static RSACryptoServiceProvider Decryptor { get; set; }

        public static bool IsPackPurchased(string packId)
        {
            return LicenseInfoAnswer?.PurchasedPacksInfo(Decryptor)?.GetActivePacksIds().Contains(packId) ?? false;
        }
    }
}
