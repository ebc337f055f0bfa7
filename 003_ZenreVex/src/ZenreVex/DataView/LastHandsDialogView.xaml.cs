/*
 * Shows a player's recent hands in a dialog, either all of them or only hands with known cards,
 * each kept only if its final pot meets the minimum size in the notes icon config. The showdown
 * checkbox starts from the stored setting. Each toggle writes the new setting to the config, saves
 * it and rebuilds the list. Each hand becomes view props carrying the player's nickname and note
 * groups before the list view is created.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Common;
using ZenreVex.DataView.HandList;
using ZenreVex.Import;
using ZenreVex.Model;
using ZenreVex.ParseAndProcess;
using ZenreVex.Poker;

namespace ZenreVex.DataView
{
    /// <summary>
    /// Interaction logic for LastHandsDialogView.xaml
    /// </summary>
    public partial class LastHandsDialogView
    {
        public NicknameRoom Player { get; set; }
        public int MaxHandsCount { get; set; }
        public List<NoteGroup> NoteGroups { get; set; }

        public LastHandsDialogView(NicknameRoom player, int maxHandsCount, List<NoteGroup> noteGroups)
        {
            Player = player;
            MaxHandsCount = maxHandsCount;
            NoteGroups = noteGroups;

            InitializeComponent();

            CheckBoxShowdownsOnly.IsChecked = Config.ConfigNotesIcon.I.ToShowOnlyWithShowdown;
            LoadHandsView(Config.ConfigNotesIcon.I.ToShowOnlyWithShowdown);
        }

        /// <summary>
        /// Persists the setting before reloading so the stored value matches the list shown.
        /// </summary>
        private void CheckBoxShowdownsOnly_OnChecked(object sender, RoutedEventArgs e)
        {
            Config.ConfigNotesIcon.I.ToShowOnlyWithShowdown = true;
            Config.ConfigNotesIcon.I.Save();
            LoadHandsView(true);
        }

        private void CheckBoxShowdownsOnly_OnUnchecked(object sender, RoutedEventArgs e)
        {
            Config.ConfigNotesIcon.I.ToShowOnlyWithShowdown = false;
            Config.ConfigNotesIcon.I.Save();
            LoadHandsView(false);
        }

        private void LoadHandsView(bool toShowOnlyWithShowdown)
        {
            var lastHandsProvider = Workflow.Get<ILastHandsProvider>();

            // The pot filter runs on whatever the provider returns for MaxHandsCount, so fewer
            // hands can show: with a 10 BB minimum, a 9.5 BB pot is dropped and a 10 BB pot is
            // kept. Each reload replaces the previous content.
            ContentControlHandList.Content = HandListView.Create((toShowOnlyWithShowdown
                                                            ? lastHandsProvider.GetLastHandsKnownCards(Player, MaxHandsCount).Where(x => x.FinalPotSizeInBB >= Config.ConfigNotesIcon.I.MinPotSizeToShowInBB)
                                                            : lastHandsProvider.GetLastHands(Player, MaxHandsCount).Where(x => x.FinalPotSizeInBB >= Config.ConfigNotesIcon.I.MinPotSizeToShowInBB))
                                                                .Select(CreateHandViewProps)
                                                                .ToList())
                                                                .RestrictHeight();
        }

        private HandViewProps CreateHandViewProps(Hand hand)
        {
            return HandViewProps.Create(hand)
                                .Player(Player.Nickname)
                                .NoteGroups(NoteGroups)
                                .Build();
        }
    }
}
