/*
 * A templated control that shows a stat notes list, an add-note button and a menu of the player's
 * recent hands. OnApplyTemplate looks up the parts by name and wires them, so the template must
 * supply PART_AddNoteButton and PART_HandsMenu of the expected types. Adding a note reveals the
 * list and puts an empty note at the top. Picking a hand from the menu inserts it into the last
 * focused note, or into a new top note when none has focus.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Common;
using ZenreVex.DataModel;
using ZenreVex.DataView.HandList;
using ZenreVex.Import;
using ZenreVex.Common;
using ZenreVex.ParseAndProcess;
using ZenreVex.Poker;

namespace ZenreVex.DataView
{
	/// <summary>View with StatNotesList and AddNote button</summary>
	public partial class StatNotesDialogView: Control
	{
		static StatNotesDialogView()
		{
			// Registered with default metadata, so the property has no default value and no change
			// callback.
			StatNotesListProperty = DependencyProperty.Register("StatNotesList", typeof (StatNotesListView), typeof (StatNotesDialogView), new PropertyMetadata());
		}

		public int FilterId { get; set; }

		private readonly StatisticsViewData statData;
		private readonly StatisticsViewContext context;

		private Button AddNoteButton => (Button)GetTemplateChild("PART_AddNoteButton");
		private HandsMenu HandsMenu => (HandsMenu)GetTemplateChild("PART_HandsMenu");

		public static readonly DependencyProperty StatNotesListProperty;

		public StatNotesListView StatNotesList
		{
			get => (StatNotesListView)GetValue(StatNotesListProperty);
			set => SetValue(StatNotesListProperty, value);
		}

		/// <summary>
		/// Number of recent hands fetched each time the hands menu reads its source.
		/// </summary>
		const int LastHandCount = 50;

		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();

			AddNoteButton.Click += AddNote_OnClick;

			HandsMenu.Heroname = statData.Player.Nickname;
			// A lambda, so the menu gets a fresh list from the provider each time it asks, not a
			// snapshot.
			HandsMenu.GetSourceHands = () => GetLastHands();

			// This check runs only when the template is applied, hiding the menu if the player has
			// no recent hands at that moment.
			if(HandsMenu.GetSourceHands().Any() == false)
				HandsMenu.Visibility = Visibility.Collapsed;

			HandsMenu.HandViewAdded += HandsMenu_HandViewAdded;
		}

		private void AddNote_OnClick(object s, RoutedEventArgs e)
		{
			AddNoteButton.Visibility = Visibility.Collapsed;
			StatNotesList.Visibility = Visibility.Visible;

			// The new note goes to index 0 with the caret before its first block. The parent
			// window is then pinned if it supports pinning.
			StatNotesList.InsertNote(StatNotesList.CreateEmptyNote(), 0).NoteBox.SetCaretBeforeFirstBlock();
			this.FindParentWindow().PinIfPinable();
		}

		private void Window_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
		{
			StatNotesList.FindParentWindow().PinIfPinable();
		}

		private IEnumerable<ParseAndProcess.Hand> GetLastHands()
		{
			return Workflow.Get<ILastHandsProvider>().GetLastHands(statData.Player, LastHandCount);
		}

		private void HandsMenu_HandViewAdded(HandView addedView)
		{
			addedView.PreviewMouseLeftButtonUp += (s, e) =>
			{
				var noteView = StatNotesList.LastFocusedNoteView;

				// With no focused note, a new top note is created, the hand is inserted, and the
				// caret is moved back to the note's start.
				if(noteView == null)
				{
					noteView = StatNotesList.InsertNote(StatNotesList.CreateEmptyNote(), 0);
					noteView.NoteBox.InsertHand(addedView.Hand, noteView.NoteBox.CaretPosition);
					noteView.NoteBox.SetCaretBeforeFirstBlock();
				}
				else
				{
					noteView.NoteBox.InsertHand(addedView.Hand, noteView.NoteBox.CaretPosition);
				}


				// force saving of note text (if not, hand will disappear when closeing dialog)
				StatNotesList.RequiresSave = true;

				// The list is made visible because it may still be hidden if Add Note was never
				// clicked.
				HandsMenu.CloseMenu();

				StatNotesList.Visibility = Visibility.Visible;
			};
		}
	}
}
