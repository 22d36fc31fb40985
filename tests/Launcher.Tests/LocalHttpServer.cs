/*
 * Serves fixed HTTP answers on a loopback port for tests. The constructor picks a free port,
 * starts the listener and launches a background loop. For each request, the loop records the URL,
 * asks the handler for a status and body, and writes the body back as UTF-8 JSON. RequestedUrls is
 * shared between that loop and the test thread, and the loop locks it while adding. Dispose closes
 * the listener, which makes the pending wait for a request throw and so ends the loop.
 */
namespace Launcher.Tests
{
    using System;
    using System.Collections.Generic;
    using System.Net;
    using System.Net.Sockets;
    using System.Text;
    using System.Threading.Tasks;

    /// <summary>
    /// An HttpListener on 127.0.0.1 that answers every request with the handler's status and
    /// body, and keeps the requested addresses.
    /// </summary>
    internal sealed class LocalHttpServer : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly Func<HttpListenerRequest, Tuple<int, string>> _handler;

        public LocalHttpServer(Func<HttpListenerRequest, Tuple<int, string>> handler)
        {
            _handler = handler;
            // Binding to port 0 lets the system choose a free port; it is read back and released
            // so HttpListener can bind that number.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();

            _listener.Prefixes.Add("http://127.0.0.1:" + Port + "/");
            _listener.Start();
            // Not awaited: the loop runs on the thread pool for as long as the listener is open.
            Task.Run(ServeAsync);
        }

        public int Port { get; private set; }

        public string BaseUrl
        {
            get { return "http://127.0.0.1:" + Port; }
        }

        public List<Uri> RequestedUrls { get; } = new List<Uri>();

        private async Task ServeAsync()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = await _listener.GetContextAsync().ConfigureAwait(false);
                }
                catch (Exception)
                {
                    // Closing the listener makes the pending GetContextAsync throw; returning here
                    // ends the loop without an unhandled error.
                    return;
                }

                // The loop adds while a test may be reading, so a reader takes the same lock on
                // the list.
                lock (RequestedUrls)
                {
                    RequestedUrls.Add(context.Request.Url);
                }
                var answer = _handler(context.Request);
                // A null body from the handler is sent as zero bytes, so ContentLength64 becomes
                // 0.
                var body = Encoding.UTF8.GetBytes(answer.Item2 ?? "");
                context.Response.StatusCode = answer.Item1;
                context.Response.ContentType = "application/json; charset=utf-8";
                context.Response.ContentLength64 = body.Length;
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
        }

        public void Dispose()
        {
            _listener.Close();
        }
    }
}
