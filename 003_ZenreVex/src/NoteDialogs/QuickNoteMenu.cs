/*
 * Builds a WPF menu for adding quick notes about a player, optionally tied to a hand, from the
 * quick notes stored for each note group. On initialization the commands are created first, then a
 * root item is filled: with one submenu per group when NoteGroups is set, or directly with the
 * items of NoteGroup otherwise. Each group lists a custom-text entry, an empty-note entry, its
 * saved quick notes and a settings entry. Choosing a note passes Player, Hand, the group and the
 * text to QuickNotesService, then may close the host window.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Common;
using ZenreVex.Common;
using ZenreVex.Database;
using ZenreVex.Model;
using ZenreVex.ParseAndProcess;
using ZenreVex.Poker;
using ZenreVex.Properties;

namespace ZenreVex.DataView
{
	public partial class QuickNoteMenu : Menu
	{
		private readonly IEnumerable<NoteGroup> noteGroups;

		public static readonly DependencyProperty NoteGroupsProperty;

		public static readonly DependencyProperty PlayerProperty;

		public static readonly DependencyProperty RootHeaderProperty;

		public static readonly DependencyProperty HandProperty;

		public static readonly DependencyProperty NoteGroupProperty;

		/// <summary>
		/// Root menu item that holds every generated entry; it is kept across rebuilds so only its
		/// children are replaced.
		/// </summary>
		private MenuItem rootItem;

		public RelayCommand<NoteGroup> AddEmptyNoteCommand;

		public RelayCommand<NoteGroup> AddCustomNoteCommand;

		public RelayCommand<NoteGroup> OpenSettingsDialogCommand;

		private QuickNotesRepository quickNotesRepository;

		public IEnumerable<NoteGroup> NoteGroups
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return (IEnumerable<NoteGroup>)GetValue(NoteGroupsProperty);
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				SetValue(NoteGroupsProperty, value);
			}
		}

		public NicknameRoom Player
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return (NicknameRoom)GetValue(PlayerProperty);
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				SetValue(PlayerProperty, value);
			}
		}

		public object RootHeader
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return GetValue(RootHeaderProperty);
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				SetValue(RootHeaderProperty, value);
			}
		}

		public Hand Hand
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return (Hand)GetValue(HandProperty);
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				SetValue(HandProperty, value);
			}
		}

		public NoteGroup NoteGroup
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return (NoteGroup)GetValue(NoteGroupProperty);
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				SetValue(NoteGroupProperty, value);
			}
		}

		public MenuItem RootItem
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return rootItem;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				rootItem = value;
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public QuickNoteMenu(IEnumerable<NoteGroup> noteGroups, NicknameRoom player, Hand hand) : this()
		{
			// These are the values BuildRootOfMenu and the note commands read: Player and Hand go
			// into every added note, and a non-null NoteGroups selects the multi-group layout.
			Player = player;
			Hand = hand;
			NoteGroups = noteGroups;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected override void OnInitialized(EventArgs e)
		{
			base.OnInitialized(e);
			// Commands must exist before the menu is built, because each generated item copies the
			// command field's value at build time; building first would leave the items with null
			// commands.
			InitializeCommands();
			BuildRootOfMenu();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void BuildRootOfMenu()
		{
			// A RootItem supplied through the property before initialization is filled as is and
			// is not added to this menu's Items; only a root created here is added.
			if (RootItem == null)
			{
				RootItem = new MenuItem
				{
					Header = RootHeader,
					Padding = new Thickness(2.0)
				};
				Items.Add(RootItem);
			}
			// Clearing the children lets the method run again, as OnQuickNotesChanged does,
			// without duplicating entries.
			RootItem.Items.Clear();
			quickNotesRepository = Workflow.Get<QuickNotesRepository>();
			// NoteGroups takes precedence: with two groups, the root gets two titled submenus,
			// each filled by BuildNoteGroupItems; NoteGroup is used only when NoteGroups is null,
			// and having neither throws.
			if (NoteGroups != null)
			{
				foreach (NoteGroup noteGroup in NoteGroups)
				{
					MenuItem menuItem = new MenuItem
					{
						Header = noteGroup.Title
					};
					RootItem.Items.Add(menuItem);
					BuildNoteGroupItems(menuItem, noteGroup);
				}
				return;
			}
			if (NoteGroup != null)
			{
				BuildNoteGroupItems(RootItem, NoteGroup);
				return;
			}
			throw new InvalidOperationException("Both NoteGroups and NoteGroup are null");
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void BuildNoteGroupItems(MenuItem menuItem, NoteGroup noteGroup)
		{
			// Item order per group is custom text, empty note, then a separator and one item per
			// saved quick note only when the group has at least one, then a separator and the
			// settings item.
			menuItem.Items.Add(CreateCustomNoteMenutItem(noteGroup));
			MenuItem emptyNoteItem = new MenuItem
			{
				Header = Properties.Common.NoText,
				Command = AddEmptyNoteCommand,
				CommandParameter = noteGroup
			};
			CollapseOnDisabled.SetEnable(menuItem, true);
			menuItem.Items.Add(emptyNoteItem);
			// A missing repository entry and an entry with no notes are treated alike: no note
			// items and no extra separator.
			ZenreVex.Model.NoteGroupQuickNotes noteGroupQuickNotes = quickNotesRepository.Get(noteGroup.Id);
			if (noteGroupQuickNotes != null && noteGroupQuickNotes.QuickNotes.Count > 0)
			{
				menuItem.Items.Add(new Separator());
				foreach (ZenreVex.Model.QuickNote quickNote in quickNotesRepository.Get(noteGroup.Id).QuickNotes)
				{
					// Each item's command captures this note's text and group in a closure, so
					// clicking it adds that note's text to that group.
					menuItem.Items.Add(new MenuItem
					{
						Header = quickNote.Text,
						Command = new RelayCommand(() => AddQuickNote(quickNote.Text, noteGroup)),
						CommandParameter = quickNote
					});
				}
			}
			menuItem.Items.Add(new Separator());
			menuItem.Items.Add(new MenuItem
			{
				Header = Properties.Common.SettingsWraped,
				Command = OpenSettingsDialogCommand,
				CommandParameter = noteGroup
			});
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void InitializeCommands()
		{
			AddEmptyNoteCommand = new RelayCommand<NoteGroup>(AddEmptyNote);
			AddCustomNoteCommand = new RelayCommand<NoteGroup>(OpenCustomNoteDialog);
			OpenSettingsDialogCommand = new RelayCommand<NoteGroup>(OpenSettingsDialog);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public MenuItem CreateCustomNoteMenutItem(NoteGroup noteGroup)
		{
			return new MenuItem
			{
				Header = "Custom text...",
				Command = AddCustomNoteCommand,
				CommandParameter = noteGroup
			};
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void AddQuickNote(string text, NoteGroup noteGroup)
		{
			// Player and Hand are read when the note is added, not when the menu was built, so
			// changing those properties later changes where subsequent notes go.
			Workflow.Get<QuickNotesService>().AddQuickNote(Player, noteGroup, text, Hand);
			CloseParentWindowIfNeeded();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void OpenSettingsDialog(NoteGroup noteGroup)
		{
			QuickNotesSettingsWindow quickNotesSettingsWindow = new QuickNotesSettingsWindow();
			// A group with no stored quick notes gets a fresh NoteGroupQuickNotes carrying only
			// its GroupId, so its settings can still be opened and edited.
			quickNotesSettingsWindow.DataContext = new QuickNotesSettingsViewModel(Workflow.Get<QuickNotesRepository>().Get(noteGroup.Id) ?? new NoteGroupQuickNotes
			{
				GroupId = noteGroup.Id
			}, true, null);
			quickNotesSettingsWindow.Topmost = true;
			quickNotesSettingsWindow.NoteGroupName = noteGroup.Title;
			// Show is non-modal, and Topmost keeps the settings window above the host.
			quickNotesSettingsWindow.Show();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void OpenCustomNoteDialog(NoteGroup noteGroup)
		{
			// Open custom note windows are closed before a new one is placed near the mouse;
			// CloseParentWindowIfNeeded is handed to the new window as a callback.
			AppWindowsHelper.CloseWindowsOfType<CustomNoteWindow>();
			WindowPositionHelper.SetToOpenNearMouseToFitMonitor(new CustomNoteWindow(Player, noteGroup, Hand, CloseParentWindowIfNeeded), 0.0, 0.0).Show();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void CloseParentWindowIfNeeded()
		{
			Window value = this.FindParentWindow();
			// The host window is closed only when one is found and its CloseAfterNote attached
			// property is true; otherwise the window stays open after a note is added.
			if ((value != null) && WindowAttachedProperties.GetCloseAfterNote(value))
			{
				value.Close();
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		static QuickNoteMenu()
		{
			// NoteGroups and NoteGroup default to null, the value BuildRootOfMenu tests to choose
			// its layout.
			NoteGroupsProperty = DependencyProperty.Register("NoteGroups", typeof(IEnumerable<NoteGroup>), typeof(QuickNoteMenu), new PropertyMetadata(null));
			PlayerProperty = DependencyProperty.Register("Player", typeof(NicknameRoom), typeof(QuickNoteMenu), new PropertyMetadata(default(NicknameRoom)));
			RootHeaderProperty = DependencyProperty.Register("RootHeader", typeof(object), typeof(QuickNoteMenu), new PropertyMetadata(null));
			HandProperty = DependencyProperty.Register("Hand", typeof(Hand), typeof(QuickNoteMenu), new PropertyMetadata(null));
			NoteGroupProperty = DependencyProperty.Register("NoteGroup", typeof(NoteGroup), typeof(QuickNoteMenu), new PropertyMetadata(null));
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void OnQuickNotesChanged(ZenreVex.Model.NoteGroupQuickNotes quickNotes)
		{
			// Rebuilds only for a change to a group this menu shows: with groups 3 and 5 shown, a
			// change for group 5 rebuilds the whole root, while one for group 7 is ignored.
			if ((NoteGroup != null && NoteGroup.Id == quickNotes.GroupId) || (NoteGroups != null && NoteGroups.Any(noteGroup => noteGroup.Id == quickNotes.GroupId)))
			{
				BuildRootOfMenu();
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void AddEmptyNote(NoteGroup noteGroup)
		{
			// A null text marks the empty-note case when passed on to QuickNotesService.
			AddQuickNote(null, noteGroup);
		}
	}
}
