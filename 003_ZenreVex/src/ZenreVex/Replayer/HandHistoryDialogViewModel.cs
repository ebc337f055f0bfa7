/*
 * Backs a dialog where the user pastes a hand history. OK accepts empty text with a null
 * DialogResult, or text that Hand.FromHandHistory turns into a non-null hand with the text itself
 * as DialogResult; either case raises DialogSuccess. A null parse or an exception shows an error
 * dialog and leaves the dialog open. Cancel raises DialogCanceled.
 */
using System;
using System.Windows.Input;
using ClientServerCommon;
using Common;
using Gurock.SmartInspect;
using ZenreVex.ParseAndProcess;
using ZenreVex.Hud;

namespace ZenreVex.Replayer
{
	public class HandHistoryDialogViewModel : ObservableObject, IDialogViewModel<string>
	{
		public event Action DialogSuccess;
		public event Action DialogCanceled;
		public string DialogResult { get; set; }

		private string handHistory;

		public string HandHistory
		{
			get { return handHistory; }
			set
			{
				handHistory = value;
				RaisePropertyChanged("HandHistory");
			}
		}

		public ICommand OkCommand
		{
			get { return new RelayCommand(OnOk); }
		}

		private void OnOk()
		{
			Hand hand = null;
			try {
				if (string.IsNullOrWhiteSpace(HandHistory)) {
                    DialogResult = null;
					DialogSuccess();
				} else {
					hand = Hand.FromHandHistory(HandHistory);
					if (hand == null)
						Workflow.Get<IMessageDialogService>().ShowOkDialog("Parsing error");
				}
			} catch (Exception e) {
				Common.LogSessions.Replayer.LogException("Can't parse handhistory given by user", e);
				Workflow.Get<IMessageDialogService>().ShowOkDialog("Parsing error");
			}

			// In the empty-text branch hand stays null, so this block is skipped and DialogSuccess
			// fires only once per click.
			if (hand != null) {
				DialogResult = HandHistory;
				DialogSuccess();
			}
		}

		public ICommand CancelCommand
		{
			get { return new RelayCommand(OnCancel); }
		}

		private void OnCancel()
		{
			DialogCanceled();
		}
	}
}
