/*
 * Describes a replayer theme: layout values, font settings and per-seat positions that are
 * serialized, plus images and chips loaded lazily from the theme folder selected by RootDir. Each
 * image property reads its file on first access and keeps it in a private field. A built-in
 * default theme is created once and reused. GetSeatData picks seat positions, falling back to the
 * next larger table size. LoadChips turns the numerically named PNG files of the chips folder into
 * a list of chip values.
 */
using ZenreVex.Hud;
using ZenreVex.Poker;
using ZenreVex.Replayer.Chips;
using ZenreVex.Config;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Media.Imaging;
using System.Xml.Serialization;
using Common;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace ZenreVex.Replayer
{
    [Serializable]
    public class ReplayerProfile
    {
#region Instance fields

        /// <summary>
        /// The double and Point layout fields go through the named converters with argument 3.
        /// RootDir, the bitmaps and Chips carry JsonIgnore, so JSON only holds the layout and style
        /// values.
        /// </summary>
        [JsonConverter(typeof(RoundedDoubleJsonConverter), 3)]
        public double SeatWidth;

        [JsonConverter(typeof(RoundedDoubleJsonConverter), 3)]
        public double SeatHeight;

        [JsonConverter(typeof(RoundedPointJsonConverter), 3)]
        public Point BoardTopLeftCorner;

        [JsonConverter(typeof(RoundedDoubleJsonConverter), 3)]
        public double BoardCardWidth;

        [JsonConverter(typeof(RoundedDoubleJsonConverter), 3)]
        public double HiddenHoldemCardWidth;

        [JsonConverter(typeof(RoundedDoubleJsonConverter), 3)]
        public double VisibleHoldemCardWidth;

        [JsonConverter(typeof(RoundedDoubleJsonConverter), 3)]
        public double PotFotSize;

        [JsonConverter(typeof(RoundedPointJsonConverter), 3)]
        public Point PotTopLeftCorner;

        [JsonConverter(typeof(RoundedDoubleJsonConverter), 3)]
        public double StacksizeFontSize;

        public string StacksizeForeground;

        [JsonConverter(typeof(RoundedDoubleJsonConverter), 3)]
        public double NicknameFontSize;

        public string NicknameForeground;

        [JsonConverter(typeof(RoundedPointJsonConverter), 3)]
        public Point PotChipsStartPoint;

        [JsonConverter(typeof(RoundedDoubleJsonConverter), 3)]
        public double ChipWidth;

        public int MaxChipHeapsInPot;

        public int MaxChipHeapsInBet;

        public int MaxChipsInHeap;

        [JsonConverter(typeof(RoundedDoubleJsonConverter), 3)]
        public double ReplayerWidthToHeight;

        [JsonConverter(typeof(RoundedDoubleJsonConverter), 3)]
        public double ColorMarkerWidth;

        /// <summary>
        /// GetSeatData searches this list with LINQ, so it must be set before that method is
        /// called.
        /// </summary>
        public List<ReplayerSeatPositionData> SeatDatas;

        private BitmapImage backgroundBitmap;

        private BitmapImage tableBitmap;

        [XmlIgnore]
        private BitmapImage seatBitmapSource;

        /// <summary>
        /// Null means the chips have not been loaded yet, and the Chips getter loads them on its
        /// next read.
        /// </summary>
        private List<ReplayerChip> chips;

        private BitmapImage dealerChipBitmapSource;

        private string deckBackground;

        private static ReplayerProfile defaultProfile;

#endregion

#region Properties

        /// <summary>
        /// Appended directly after ThemesDir, so it needs a leading backslash, as in the default
        /// "\Nova [PS]", which gives ThemesDir + "\Nova [PS]" + "\Background.png" for the
        /// background.
        /// </summary>
        [JsonIgnore]
        public string RootDir { get; set; }

        [JsonIgnore]
        [XmlIgnore]
        public BitmapImage BackgroundBitmapSource
        {
            get
            {
                // If the file is missing, the field stays null and the property returns null. The
                // existence check then runs again on every later read, so a file added afterwards
                // is still picked up.
                if (backgroundBitmap == null)
                {
                    var filename = ReplayerPathProvider.ThemesDir + RootDir + ReplayerPathProvider.BackgroundRelativePath;
                    if (File.Exists(filename))
                    {
                        backgroundBitmap = new BitmapImage(new Uri(filename));
                    }
                }

                return backgroundBitmap;
            }
        }

        [JsonIgnore]
        [XmlIgnore]
        public BitmapImage TableBitmapSource
        {
            get
            {
                if (tableBitmap == null)
                {
                    var filename = ReplayerPathProvider.ThemesDir + RootDir + ReplayerPathProvider.TableRelativePath;
                    if (File.Exists(filename))
                    {
                        tableBitmap = new BitmapImage(new Uri(filename));
                    }
                }

                return tableBitmap;
            }
        }

        [JsonIgnore]
        [XmlIgnore]
        public BitmapImage SeatBitmapSource
        {
            get
            {
                if (seatBitmapSource == null)
                {
                    var filename = ReplayerPathProvider.ThemesDir + RootDir + ReplayerPathProvider.PlayerSeatRelativePath;
                    if (File.Exists(filename))
                    {
                        seatBitmapSource = new BitmapImage(new Uri(filename));
                    }
                }

                return seatBitmapSource;
            }
        }

        [JsonIgnore]
        [XmlIgnore]
        public List<ReplayerChip> Chips
        {
            get
            {
                // Assigning null through the setter makes the next read call LoadChips again.
                if (chips == null)
                {
                    chips = LoadChips();
                }

                return chips;
            }

            set { chips = value; }
        }

        [JsonIgnore]
        public BitmapImage DealerChipBitmap
        {
            get
            {
                if (dealerChipBitmapSource == null)
                {
                    // Unlike the other images, this one is built without a File.Exists check. The
                    // path ends in the chips folder plus "\d.png".
                    dealerChipBitmapSource = new BitmapImage(new Uri(ReplayerPathProvider.ThemesDir + RootDir +
                                                                     ReplayerPathProvider.ChipsRelativeDir +
                                                                     @"\" + ReplayerPathProvider.ChipFileName));
                }

                return dealerChipBitmapSource;
            }
        }

        public string DeckBackground
        {
            get
            {
                return deckBackground;
            }
            set
            {
                deckBackground = value;
            }
        }

        public static ReplayerProfile Default
        {
            get
            {
                // Built once, and later reads return the same instance, so changes made to it by
                // any caller are seen by all of them. Fields not assigned below keep their
                // defaults, for example MaxChipsInHeap stays 0 and HiddenHoldemCardWidth stays
                // 0.0.
                if (defaultProfile == null)
                {
                    defaultProfile = new ReplayerProfile();
                    defaultProfile.RootDir = "\\Nova [PS]";

                    defaultProfile.SeatWidth = 0;
                    defaultProfile.SeatHeight = 0;
                    // Values here are stored as quotients rather than pixels; for example 50.0 /
                    // 837 is about 0.0597.
                    defaultProfile.BoardCardWidth = 50.0 / 837;
                    defaultProfile.PotTopLeftCorner = new Point(376.0 / 837, 800.0 / 2400);
                    defaultProfile.BoardTopLeftCorner = new Point(
                                                                    286.0 / 837,
                                                                    179.0 / 459);
                    defaultProfile.PotChipsStartPoint = new Point(
                                                                    372.0 / 837,
                                                                    2400.0 / 4080);
                    defaultProfile.StacksizeFontSize = 16.0d;
                    defaultProfile.NicknameFontSize = 16.0d;
                    var datas = new List<ReplayerSeatPositionData>();
                    // Each array starts with the same 835, 459 pair that also forms
                    // ReplayerWidthToHeight.
                    datas.Add(
                        new ReplayerSeatPositionData(
                            6,
                            0,
                            false,
                            new double[] { 835, 459, 335, 35, 367, 9, 414, 9, 502, 9, 548, 9, 389, 120, 343, 99, 46, 46 }));
                    datas.Add(
                        new ReplayerSeatPositionData(
                            6,
                            1,
                            true,
                            new double[] { 835, 459, 651, 105, 681, 78, 728, 78, 681, 27, 728, 27, 598, 153, 647, 166, 46, 46 }));
                    datas.Add(
                        new ReplayerSeatPositionData(
                            6,
                            2,
                            true,
                            new double[] { 835, 459, 651, 286, 681, 260, 728, 260, 681, 208, 728, 208, 616, 288, 670, 264, 46, 46 }));
                    datas.Add(
                        new ReplayerSeatPositionData(
                            6,
                            3,
                            true,
                            new double[] { 835, 459, 336, 387, 366, 361, 413, 361, 263, 361, 310, 361, 367, 350, 458, 335, 46, 46 }));
                    datas.Add(
                        new ReplayerSeatPositionData(
                            6,
                            4,
                            false,
                            new double[] { 835, 459, 23, 286, 54, 260, 101, 260, 54, 208, 101, 208, 180, 289, 217, 296, 46, 46 }));
                    datas.Add(
                        new ReplayerSeatPositionData(
                            6,
                            5,
                            false,
                            new double[] { 835, 459, 23, 105, 54, 78, 101, 78, 54, 27, 101, 27, 194, 152, 162, 173, 46, 46 }));
                    defaultProfile.SeatDatas = datas;
                    defaultProfile.StacksizeForeground = "#D0ECCA";
                    defaultProfile.DeckBackground = "Gray";
                    defaultProfile.ChipWidth = 11.0 / 19;
                    defaultProfile.PotFotSize = 16;
                    // 835.0 / 459 is about 1.819.
                    defaultProfile.ReplayerWidthToHeight = 835.0 / 459;
                }

                return defaultProfile;
            }
        }

#endregion

#region Methods

        public ReplayerSeatPositionData GetSeatData(int seatNmb, int tableSize)
        {
            // An exact match on both seat and table size wins outright.
            var result = SeatDatas.FirstOrDefault(x => x.SeatIndex == seatNmb && x.TableSize == tableSize);
            if (result != null)
            {
                return result;
            }

            // If the table size is known but this seat is not, an empty position is returned
            // instead of borrowing a seat from another size.
            bool hasSameSizeTable = SeatDatas.Any(x => x.TableSize == tableSize);
            if (hasSameSizeTable)
            {
                return new ReplayerSeatPositionData();
            }

            // Only sizes at least as large as the request qualify, so the key tableSize + |size -
            // tableSize| equals size itself and the minimum is the smallest larger size. For
            // example, with entries only for size 6, a request for seat 2 at size 4 gives key 4 +
            // 2 = 6 and looks up seat 2 among the size-6 entries.
            int nearestTableSize = SeatDatas.Where(x => x.TableSize >= tableSize)
                                            .MinOrDefault(x => tableSize + Math.Abs(x.TableSize - tableSize));
            // A result of 0 falls back to empty data; no size-0 lookup is made.
            if (nearestTableSize == 0)
            {
                return new ReplayerSeatPositionData();
            }

            // The seat index is kept from the request, so a larger table without that index also
            // yields empty data.
            var seatData = SeatDatas.FirstOrDefault(x => x.TableSize == nearestTableSize && x.SeatIndex == seatNmb);

            if (seatData == null)
            {
                return new ReplayerSeatPositionData();
            }

            return seatData;
        }

        public List<ReplayerChip> LoadChips()
        {
            var chipList = new List<ReplayerChip>();
            // Directory.GetFiles throws if the chips folder for this RootDir does not exist.
            var files = Directory.GetFiles(ReplayerPathProvider.ThemesDir + RootDir +
                                           ReplayerPathProvider.ChipsRelativeDir, "*.png");

            foreach (var file in files)
            {
                double value;
                // The chip value comes from the file name alone, without its .png extension and
                // its folder path.
                var fileValue = (new FileInfo(file).Name).Remove(".png");

                // With the invariant culture and NumberStyles.Number, "0.5.png" gives 0.5 and
                // "1,000.png" gives 1000. Names that do not parse, such as "d.png" used by
                // DealerChipBitmap, are skipped, so that image never becomes a chip.
                if (!double.TryParse(fileValue, NumberStyles.Number, CultureInfo.InvariantCulture, out value))
                {
                    continue;
                }

                chipList.Add(new ReplayerChip { Value = value, FileName = file });
            }

            // The sort key is the negated value, so with an ascending sort the largest chip comes
            // first.
            chipList.SortBy(x => -x.Value);
            return chipList;
        }

#endregion
    }
}
