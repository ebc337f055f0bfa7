/*
 * Holds a list of purchased packages for display. Each package has a name, a lifetime flag and a
 * count of days left. IsEmpty lets a view check whether there is anything to show.
 */
using System.Collections.Generic;
using Common;

namespace ZenreVex.License
{
    public class PurchasedPackagesViewModel : ObservableObject
    {
        private List<PurchasedPackageInfo> _packages;

        public PurchasedPackagesViewModel(List<PurchasedPackageInfo> purchasedPackages)
        {
            Packages = purchasedPackages;
        }

        public List<PurchasedPackageInfo> Packages
        {
            get => _packages;
            set => _packages = value;
        }

        /// <summary>
        /// True both when the list is null and when it has no items.
        /// </summary>
        public bool IsEmpty => Packages == null || Packages.Count == 0;
    }

    public class PurchasedPackageInfo
    {
        public string Name { get; set; }
        public bool IsLifetime { get; set; }
        public int DaysLeft { get; set; }
    }
}
