/*
 * Attached properties let a WPF window opt in to saving notes: setting Enabled to true creates a
 * helper for that window and stores it in the window's Instance property. Note views register
 * themselves through AddNotesContainer. OnWindowClosing then merges the edits from those views
 * into the stored notes of the window's Player and saves them once. Enabled must be set before
 * GetInstance returns a helper.
 */
using Common;
using ZenreVex.Poker;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;

namespace ZenreVex.DataView
{
    public partial class SaveNotesInWindowHelper
    {
        public static readonly DependencyProperty InstanceProperty =
            DependencyProperty.RegisterAttached("Instance", typeof(SaveNotesInWindowHelper), typeof(SaveNotesInWindowHelper), new PropertyMetadata(null));

        public static readonly DependencyProperty EnabledProperty =
            DependencyProperty.RegisterAttached("Enabled", typeof(bool), typeof(SaveNotesInWindowHelper), new PropertyMetadata(false, OnEnabledChanged));

        public static readonly DependencyProperty PlayerProperty =
            DependencyProperty.RegisterAttached("Player", typeof(NicknameRoom), typeof(SaveNotesInWindowHelper), new PropertyMetadata(default(NicknameRoom)));

        private Window wnd;

        private List<NotesContainerManualView> notesContainers;

        public static SaveNotesInWindowHelper GetInstance(DependencyObject obj)
        {
            return (SaveNotesInWindowHelper)obj.GetValue(InstanceProperty);
        }


        public static void SetInstance(DependencyObject obj, SaveNotesInWindowHelper value)
        {
            obj.SetValue(InstanceProperty, value);
        }


        public static bool GetEnabled(DependencyObject obj)
        {
            return (bool)obj.GetValue(EnabledProperty);
        }


        public static void SetEnabled(DependencyObject obj, bool value)
        {
            obj.SetValue(EnabledProperty, value);
        }


        public static NicknameRoom GetPlayer(DependencyObject obj)
        {
            return (NicknameRoom)obj.GetValue(PlayerProperty);
        }


        public static void SetPlayer(DependencyObject obj, NicknameRoom value)
        {
            obj.SetValue(PlayerProperty, value);
        }

        private static void OnEnabledChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            // Only a change to true creates a helper; setting false later leaves the existing
            // instance attached. The cast requires the target to be a Window.
            if ((bool)e.NewValue)
            {
                SetInstance(obj, new SaveNotesInWindowHelper((Window)obj));
            }
        }

        public Window Wnd { get => wnd; set => wnd = value; }

        private void OnWindowClosing(object sender, CancelEventArgs e)
        {
            // The player is read from the window's attached Player property, so it must be set
            // before closing.
            var playerNotes = Workflow.Get<Database.PlayerNotesProvider>().GetNotes(GetPlayer(Wnd));
            bool hasChanges = false;
            foreach (NotesContainerManualView container in notesContainers.Where((NotesContainerManualView x) => x.RequiresSave()))
            {
                hasChanges = true;
                List<DataModel.Note> notesToSave = container.GetNotes().ToList();
                foreach (DataModel.Note note in notesToSave)
                {
                    // The stored note with the same Id is dropped before adding, so an edited note
                    // replaces its old copy instead of duplicating it.
                    playerNotes.Notes.RemoveFirstIfExistst((DataModel.Note x) => x.Id == note.Id);
                    playerNotes.Notes.Add(note);
                }
                // Notes this container started with but no longer holds count as deleted. For
                // example, initial Ids {1,2} and current {2,3} remove 1, replace 2 and add 3.
                playerNotes.Notes.RemoveAll((DataModel.Note x) => container.InitialNotes.Any((DataModel.Note y) => y.Id == x.Id) && !notesToSave.Any((DataModel.Note y) => y.Id == x.Id));
            }
            // The save is skipped when no container required saving.
            if (!hasChanges)
                return;
            Workflow.Get<Database.PlayerNotesProvider>().SaveNotes(playerNotes);
        }

        public void AddNotesContainer(NotesContainerManualView notesContainerManualView)
        {
            // A view registered twice is still merged only once on closing.
            notesContainers.AddIfNotContains(notesContainerManualView);
        }
    }
}
