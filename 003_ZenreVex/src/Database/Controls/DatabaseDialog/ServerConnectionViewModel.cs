/*
 * Backs a form that edits a server's host, port, user name and password and tests a connection to
 * it. SetModel copies a ServerConnection into bindable properties, and GetModel writes them back.
 * ConnectCommand is enabled only while CheckConnection passes. When run, it opens a connection on
 * a worker task, then updates IsConnecting, IsConnected and ErrorMsg. On success it raises
 * Connected. Every property setter raises PropertyChanged so bound controls refresh.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using Common;

namespace ZenreVex.Database
{
    public class ServerConnectionViewModel : ViewModelBase<ServerConnection>
    {
        /// <summary>
        /// Subscribers are added and removed without a lock. Each accessor builds a new delegate
        /// and swaps it in with CompareExchange.
        /// </summary>
        public event Action Connected
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                Action action = this._connected;
                Action action2;
                // If another thread changed _connected between the read and the swap,
                // CompareExchange returns that newer value and the loop retries on it. An update
                // is never lost.
                do
                {
                    action2 = action;
                    Action value2 = (Action)Delegate.Combine(action2, value);
                    action = Interlocked.CompareExchange<Action>(ref this._connected, value2, action2);
                }
                while (action != action2);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                Action action = this._connected;
                Action action2;
                do
                {
                    action2 = action;
                    Action value2 = (Action)Delegate.Remove(action2, value);
                    action = Interlocked.CompareExchange<Action>(ref this._connected, value2, action2);
                }
                while (action != action2);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ServerConnectionViewModel(ServerConnection model, bool setModel = true, object parent = null)
            : base(model, setModel, parent)
        {
            // Starting with an empty delegate lets TestConnectionAsync invoke _connected without a
            // null check, even when nothing has subscribed.
            this._connected = delegate
            {
            };
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SetModel(ServerConnection model)
        {
            this.Host = model.Host;
            this.Port = model.Port;
            this.Username = model.User;
            this.Password = model.Password;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override ServerConnection GetModel(ServerConnection model)
        {
            // Overwrites the fields of the model it is given and returns that same instance.
            model.Host = this.Host;
            model.Port = this.Port;
            model.User = this.Username;
            model.Password = this.Password;
            return model;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool TryConnect()
        {
            // The connection is disposed as soon as it opens. A failure surfaces as an exception,
            // so this method never returns false.
            using (this.GetModel().Open())
            {
                return true;
            }
        }

        public ICommand ConnectCommand
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Each read of the property builds a new command. CheckConnection decides whether
                // the command can execute.
                return new RelayCommand(new Action(this.TestConnectionAsync), new Func<bool>(this.CheckConnection));
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private async void TestConnectionAsync()
        {
            try
            {
                this.IsConnecting = true;
                // Open runs on a worker task so the UI is not blocked. ConfigureAwait(true)
                // resumes on the captured context, so the property changes below are raised there.
                this.IsConnected = await Task<bool>.Factory.StartNew(new Func<bool>(this.TryConnect)).ConfigureAwait(true);
                this.IsConnecting = false;
                this.ErrorMsg = null;
                if (this.IsConnected)
                {
                    // TryConnect either returns true or throws, so every attempt that gets this
                    // far raises Connected.
                    this._connected();
                }
            }
            catch (Exception ex)
            {
                // Clears both flags and shows the exception's message in place of a result.
                this.IsConnected = false;
                this.IsConnecting = false;
                this.ErrorMsg = ex.Message;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool CheckConnection()
        {
            // Whitespace-only text counts as empty. For example, Host "db", Username "u", Password
            // "p" and Port 0 gives false. The same values with Port 5432 give true. Any non-zero
            // port, including a negative one, passes.
            return !string.IsNullOrWhiteSpace(this.Host) && !string.IsNullOrWhiteSpace(this.Username) && !string.IsNullOrWhiteSpace(this.Password) && this.Port != 0;
        }

        public bool IsConnected
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._isConnected;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Notification is raised even when the value is unchanged. The same holds for
                // every setter below.
                this._isConnected = value;
                this.RaisePropertyChanged("IsConnected");
            }
        }

        public string ErrorMsg
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._msg;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._msg = value;
                this.RaisePropertyChanged("ErrorMsg");
            }
        }

        public string Host
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._host;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._host = value;
                this.RaisePropertyChanged("Host");
            }
        }

        public int Port
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._port;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._port = value;
                this.RaisePropertyChanged("Port");
            }
        }

        public string Username
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._user;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._user = value;
                this.RaisePropertyChanged("Username");
            }
        }

        public string Password
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._pass;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._pass = value;
                this.RaisePropertyChanged("Password");
            }
        }

        public bool IsConnecting
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._isConnecting;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._isConnecting = value;
                this.RaisePropertyChanged("IsConnecting");
            }
        }

        /// <summary>
        /// Never null after construction because it is seeded with an empty delegate.
        /// </summary>
        private Action _connected;

        private bool _isConnected;

        private string _msg;

        private string _host;

        private int _port;

        private string _user;

        private string _pass;

        private bool _isConnecting;
    }
}
