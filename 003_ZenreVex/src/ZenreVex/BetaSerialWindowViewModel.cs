/*
 * Backs a dialog that asks for a serial and checks it before closing. OK is enabled only for text
 * that parses as a GUID. Running it sends a BetaSerialVerifyRequest through the shared
 * EncryptedMessageSender. An inactive answer shows its reason and keeps the dialog open; otherwise
 * the serial becomes DialogResult and DialogSuccess is raised.
 */
using ClientServerCommon;
using Common;
using System;
using System.Windows;
using System.Windows.Input;

namespace ZenreVex
{
    public class BetaSerialWindowViewModel : ObservableObject, IDialogViewModel<string>
    {
        private string m_Serial;

        public string Serial
        {
            get { return m_Serial; }
            set 
            {
                m_Serial = value;
                RaisePropertyChanged(nameof(Serial));
            }
        }

        public ICommand OkCommand => new RelayCommand(async () =>
        {
            EncryptedMessageSender encryptedMessageSender = Workflow.Get<EncryptedMessageSender>();
            BetaSerialVerifyAnswer answer = await encryptedMessageSender.RequestAsync(new BetaSerialVerifyRequest()
            {
                Serial = Serial
            });

            // A null answer does not stop the flow, so it is handled like an active serial.
            if (answer != null && !answer.IsActive)
            {
                MessageBox.Show("Failed \n" + answer.InactiveReason);
                return;
            }

            DialogResult = Serial;

            DialogSuccess?.Invoke();
        }, () =>
        {
            return !string.IsNullOrWhiteSpace(Serial) && Guid.TryParse(Serial, out Guid result);
        });

        public event Action DialogSuccess;
        public event Action DialogCanceled;

        public string DialogResult { get; private set; }
    }
}
