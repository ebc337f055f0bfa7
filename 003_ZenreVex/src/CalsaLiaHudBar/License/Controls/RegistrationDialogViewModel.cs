/*
 * Lets a user enter a serial key, checks it with the server, and on success stores it and tells
 * subscribers. The register command parses the trimmed text as a Guid and sets the busy flag while
 * the verify request runs. It then stores the key, raises Registered with it, and offers a
 * restart. The command's enable check reads the same busy flag, so a second request can't start
 * while one is pending.
 */
using System;
using System.Diagnostics;
using System.Threading;
using System.Windows;
using System.Windows.Input;

using ClientServerCommon;

using Common;
using Common.Helpers;

using ZenreVex.Common;
using ZenreVex.Properties;

namespace ZenreVex
{
    public partial class RegistrationDialogViewModel : ObservableObject
    {
        /// <summary>
        /// Backing delegate for Registered; it is called with the verified key only after the key
        /// has been stored.
        /// </summary>
        private Action<Guid> registered;

        private string existingSerial;

        private string serial;
        private bool isVerifyingKey;

        public event Action<Guid> Registered
        {
            add
            {
                // Lock-free subscribe: combine with a snapshot and publish via CompareExchange,
                // retrying when another thread changed the field in between, so no handler is
                // lost.
                Action<Guid> action1 = this.registered;
                Action<Guid> action2;
                do
                {
                    action2 = action1;
                    Action<Guid> combined = (Action<Guid>) Delegate.Combine((Delegate) action2, (Delegate) value);
                    action1 = Interlocked.CompareExchange<Action<Guid>>(ref this.registered, combined, action2);
                }
                while (action1 != action2);
            }
            remove
            {
                // Same retry loop as add, removing the handler instead.
                Action<Guid> action1 = this.registered;
                Action<Guid> action2;
                do
                {
                    action2 = action1;
                    Action<Guid> value1 = (Action<Guid>) Delegate.Remove((Delegate) action2, (Delegate) value);
                    action1 = Interlocked.CompareExchange<Action<Guid>>(ref this.registered, value1, action2);
                }
                while (action1 != action2);
            }
        }
        
        public string Serial
        {
            get
            {
                return this.serial;
            }
            set
            {
                this.serial = value;
                this.RaisePropertyChanged("Serial");
            }
        }

        public bool IsVerifyingKey
        {
            get
            {
                return this.isVerifyingKey;
            }
            set
            {
                this.isVerifyingKey = value;
                this.RaisePropertyChanged("IsVerifyingKey");
            }
        }
        
        public ICommand RegisterCommand
        {
            get
            {
                // A new RelayCommand is created each time this property is read.
                return (ICommand)new RelayCommand((Action)(async () =>
                {
                    Guid result;
                    // Text that is not a Guid after trimming, such as "abc", ends the command
                    // before any request is sent or the busy flag is set.
                    if (!Guid.TryParse(this.Serial.Trim(), out result))
                        return;
                    // While this is true, the enable check below returns false.
                    this.IsVerifyingKey = true;
                    VerifySerialAnswer verifySerialAnswer = await Workflow.Get<EncryptedMessageSender>().RequestUntilConnectedAsync<VerifySerialAnswer>((IRequestClientPacket<VerifySerialAnswer>)new VerifySerialRequest()
                    {
                        Serial = result
                    }, (IConnectionObserver)null);
                    this.IsVerifyingKey = false;
                    // A null answer or an unverified serial stores nothing and raises no event.
                    if (verifySerialAnswer == null || !verifySerialAnswer.IsSerialVerified)
                        return;
                    SerialKeyProvider.SetSerialKey(result, "appoptions");
                    // Copy to a local so the null check and the call use the same delegate.
                    Action<Guid> registered = this.registered;
                    if (registered != null)
                        registered(result);
                    // Only a Yes answer starts restartapp.exe and shuts down; No or Cancel leave
                    // the app running.
                    if (Workflow.Get<IMessageDialogService>().ShowYesNoCancelDialog(Properties.MainWindow.RegistrationSuccessMsg, false) != MessageBoxResult.Yes)
                        return;
                    Process.Start("restartapp.exe");
                    ApplicationHelper.ShutDown();
                }), (Func<bool>)(() =>
                {
                    // Enabled only when the text differs from existingSerial, trims to a valid
                    // Guid, and no verification is running.
                    if (!(this.Serial != this.existingSerial) || !this.Serial.Trim().IsValidGuid() || this.IsVerifyingKey)
                        return false;
                    return true;
                }));
            }
        }

        public ICommand PurchaseCommand
        {
            get
            {
                // Enabled only once trial info exists, so there is a purchase URL to open.
                return (ICommand)new RelayCommand((Action)(() => UrlHelper.OpenUrl(LicenseProvider.TrialInfoAnswer?.PurchaseUrl, (Gurock.SmartInspect.Session)null)), (Func<bool>)(() => LicenseProvider.TrialInfoAnswer != null));
            }
        }
    }
}
