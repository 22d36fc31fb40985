/*
 * Client end of the launcher's named pipe. Connect opens the pipe on the given machine ("." for
 * the local one) and wraps it in LauncherPipeProtocol. After that, SendInvite and SendFocus each
 * write one message. Both send methods require a live connection and throw
 * InvalidOperationException otherwise.
 */
using System;
using System.IO.Pipes;
using log4net;
using Utils;

namespace Launcher {
    internal class LauncherComClient: IDisposable {
        private static readonly ILog Logger = LoggerUtils.CreateForCurrentClass();
        NamedPipeClientStream _clientStream;
        LauncherPipeProtocol _sp;

        public void Connect(string serverName = ".") {
            _clientStream = new NamedPipeClientStream(serverName, LauncherComServer.PipeName);

            // Waits at most 100 ms for the server. If none answers, a TimeoutException escapes and
            // the protocol stays unset.
            _clientStream.Connect(100);

            _sp = new LauncherPipeProtocol(_clientStream);
        }

        public void SendInvite(string connect, string password) {
            if(!IsConnected) {
                throw new InvalidOperationException("Not connected");
            }

            _sp.SendMsg(new InviteMsg(connect, password));
        }

        public void SendFocus() {
            if(!IsConnected) {
                throw new InvalidOperationException("Not connected");
            }

            _sp.SendMsg(new FocusMsg());
        }

        public bool IsConnected {
            get { return _clientStream != null && _clientStream.IsConnected; }
        }

        public void Dispose() {
            if(_clientStream != null) {
                _clientStream.Dispose();
            }
        }
    }
}
