/*
 * Server end of the launcher's named pipe, serving one client at a time. Listen creates a pipe
 * instance and waits asynchronously for a connection. The callback reads one message, raises
 * InviteReceived or FocusMessageReceieved depending on its type, disposes the pipe and calls
 * Listen again for the next client. Errors are logged rather than thrown.
 */
using System;
using System.IO.Pipes;
using log4net;
using Utils;

namespace Launcher {
    internal class LauncherComServer {
        internal static string PipeName = "LauncherPipe";
        private ILog Logger = LoggerUtils.CreateForCurrentClass();
        public event EventHandler<InviteEventArgs> InviteReceived;
        public event EventHandler<FocusMessageReceievedEventArgs> FocusMessageReceieved;

        public void Listen() {
            try {
                // The instance limit is 1, so a new instance can be created only after the
                // previous one is disposed. The callback disposes the pipe before listening again.
                var pipe = new NamedPipeServerStream(PipeName, PipeDirection.InOut, 1, PipeTransmissionMode.Byte,
                                                     PipeOptions.Asynchronous);
                pipe.BeginWaitForConnection(ConnectionCallback, pipe);
            } catch(Exception e) {
                Logger.Error(e);
            }
        }

        private void ConnectionCallback(IAsyncResult result) {
            using(var pipe = (NamedPipeServerStream) result.AsyncState) {
                try {
                    Logger.Debug("Client connected");
                    pipe.EndWaitForConnection(result);

                    var lpp = new LauncherPipeProtocol(pipe);
                    var msg = lpp.ReadMsg();
                    // Messages of any other type are read and ignored.
                    if(msg is InviteMsg) {
                        var imsg1 = (InviteMsg) msg;
                        Logger.InfoFormat("Client data received: '{0}'", imsg1.ConnectAddress);
                        InviteReceived.Raise(this, new InviteEventArgs(imsg1));
                    } else if(msg is FocusMsg) {
                        Logger.InfoFormat("Focus message recieved");
                        FocusMessageReceieved.Raise(this, new FocusMessageReceievedEventArgs());
                    }
                } catch(Exception e) {
                    Logger.Error(e);
                }
            }
            Listen();
        }
    }
}
