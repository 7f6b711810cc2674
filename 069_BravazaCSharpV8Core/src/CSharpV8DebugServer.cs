/*
 * Serves a single debugging target over HTTP and WebSocket, speaking the DevTools discovery
 * endpoints and carrying protocol messages as text. Start launches a dedicated thread that runs
 * Listen. Listen waits on either the next HTTP context or the pending WebSocket receive. HTTP
 * contexts go to ProcessRequest, which either answers discovery JSON or upgrades a request for the
 * target's random id into the one debugger session. Received fragments collect in a shared stream,
 * and each whole message goes to onReceive; SendMessage and SendConsoleLog push text back, and
 * onConnect reports sessions opening and closing.
 */
using System;
using System.IO;
using System.Net;
using System.Net.WebSockets;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using System.Diagnostics;

namespace Bravaza.CSharpV8.Core
{
    public sealed class CSharpV8DebugServer : IDisposable
    {
        /// <summary>
        /// Reported as the faviconUrl field of every discovery entry.
        /// </summary>
        private const string _faviconUrl = "https://localhost/favicon.png";
        /// <summary>
        /// Idle limit in milliseconds, compared with _webSocketStopwatch in Listen; 60000 ms is
        /// sixty seconds without a received frame.
        /// </summary>
        private const int _socketTimeout = 60000;

        /// <summary>
        /// Random GUID string that appears in the discovery JSON and forms the only WebSocket path
        /// accepted, "/{id}".
        /// </summary>
        private readonly string _targetId;
        private readonly int _port;
        private readonly HttpListener _listener;
        /// <summary>
        /// 16 KiB buffer reused by every ReceiveAsync; a message larger than this arrives over
        /// several receives and is joined in _webSocketStream.
        /// </summary>
        private readonly Memory<byte> _webSocketBuffer;
        private readonly Stopwatch _webSocketStopwatch;
        private readonly Action<string> _onReceive;
        private readonly Action<bool> _onConnect;
        private WebSocket? _webSocket = null;
        /// <summary>
        /// Pending receive on the current socket; null while no session exists, which makes Listen
        /// wait on HTTP alone.
        /// </summary>
        private Task<System.Net.WebSockets.ValueWebSocketReceiveResult>? _webSocketTask = null;
        private System.Threading.Thread? _serverThread = null;
        /// <summary>
        /// Holds the fragments of the message in progress; replaced with a new stream after each
        /// complete message and on close.
        /// </summary>
        private MemoryStream _webSocketStream;

        public CSharpV8DebugServer(int port, bool remote, Action<string> onReceive, Action<bool> onConnect)
        {
            _targetId = Guid.NewGuid().ToString();
            // Out-of-range ports fall back to 32899, so both 0 and 70000 give 32899.
            _port = port is < 1 or > 65535 ? 32899 : port;
            _onReceive = onReceive;
            _onConnect = onConnect;
            _listener = new System.Net.HttpListener();
            _webSocketStream = new MemoryStream();
            _webSocketBuffer = new byte[1024 * 16];
            _webSocketStopwatch = new Stopwatch();
            _webSocketStopwatch.Start();
            // A remote server binds the wildcard host on every interface; otherwise only the two
            // loopback names are registered.
            if (remote)
            {
                _listener.Prefixes.Add($"http://*:{_port}/");
            }
            else
            {
                _listener.Prefixes.Add($"http://127.0.0.1:{_port}/");
                _listener.Prefixes.Add($"http://localhost:{_port}/");
            }
        }

        public void Dispose()
        {
            // Stop runs first so the listener thread has ended before the stream and listener are
            // disposed.
            Stop();
            _webSocketStream?.Dispose();
            ((IDisposable)_listener)?.Dispose();
        }

        public void Start()
        {
            // The guard makes repeated Start calls no-ops; Stop keeps _serverThread set, so Start
            // after Stop also does nothing.
            if (_serverThread == null)
            {
                _serverThread = new Thread(() =>
                {
                    // Listen runs synchronously on this thread; errors from a stopped or disposed
                    // listener end the thread silently.
                    try
                    {
                        Listen().GetAwaiter().GetResult();
                    }
                    catch (Exception ex) when (ex is InvalidOperationException or ObjectDisposedException || ex.InnerException is ObjectDisposedException)
                    {
                        
                    }

                }); 
                // The listener is started before the thread so the first GetContextAsync in Listen
                // finds it listening.
                _listener.Start();
                _serverThread.Start();
                _serverThread.IsBackground = true;
            }
        }

        public void Stop()
        {
            if (_serverThread != null)
            {
                // Stopping the listener faults the pending GetContextAsync, which makes Listen
                // break out of its loop; Join then waits for the thread to finish.
                _listener.Stop();
                _serverThread.Join();
            }
        }

        private async Task Listen()
        {
            var httpTask = _listener.GetContextAsync();
            _webSocketStopwatch.Start();

            while (_listener.IsListening)
            {
                // WaitAny blocks this thread with no timeout; index 0 is the HTTP context and 1 is
                // the socket receive, which is only watched while a session exists.
                var index = _webSocketTask == null ? Task.WaitAny(httpTask) : Task.WaitAny(httpTask, _webSocketTask);

                if (index == 0)
                {
                    try
                    {
                        // Errors meaning the listener is gone end the loop; any other request
                        // error is logged and serving continues.
                        await ProcessRequest(httpTask).ConfigureAwait(false);
                    }
                    catch (Exception ex) when (ex is InvalidOperationException or ObjectDisposedException || ex.InnerException is ObjectDisposedException || ex.InnerException is HttpListenerException)
                    {
                        break;
                    } 
                    catch(Exception ex2)
                    {
                        Console.WriteLine(ex2.ToString());
                    }

                    try
                    {
                        // A new context wait is started only after the previous one has been
                        // consumed.
                        httpTask = _listener.GetContextAsync();
                    }
                    catch (Exception ex) when (ex is InvalidOperationException or ObjectDisposedException || ex.InnerException is ObjectDisposedException || ex.InnerException is HttpListenerException)
                    {
                        break;
                    }
                }
                else if (index == 1)
                {
                    try
                    {
                        // Any failure while reading the session closes it; the stopwatch restart
                        // then marks this frame as activity.
                        await ProcessWebSocketData().ConfigureAwait(false);
                    }
                    catch (Exception ex)
                    {
                        await CloseWebSocket().ConfigureAwait(false);
                        Console.WriteLine(ex.ToString());
                    }
                    _webSocketStopwatch.Restart();
                }

                // This runs only after WaitAny returns, so an idle session is closed at the first
                // HTTP request or frame that arrives after the limit.
                if (_webSocket != null && _webSocketStopwatch.ElapsedMilliseconds > _socketTimeout)
                {
                    await CloseWebSocket().ConfigureAwait(false);
                }
            }
        }

        private async Task ProcessRequest(Task<HttpListenerContext> httpTask)
        {
            // The task has already completed when this runs, so Result does not block.
            var context = httpTask.Result;

            if (!context.Request.IsWebSocketRequest)
            {
                ProcessWebRequest(context);
            }
            else
            {
                try
                {
                    await ProcessWebSocketConnect(context).ConfigureAwait(false);
                }
                catch (Exception)
                {
                    // The session is closed before rethrowing, leaving Listen to decide between
                    // breaking and logging.
                    await CloseWebSocket().ConfigureAwait(false);
                    throw;
                }
            }
        }

        private async Task ProcessWebSocketData()
        {
            if (_webSocket != null && _webSocketTask != null)
            {
                // result will always be complete
                var result = _webSocketTask.Result;

                // Bytes from this receive are appended first, including those of a close frame.
                _webSocketStream.Write(_webSocketBuffer.Span.Slice(0, result.Count));

                // A close frame ends the session. Otherwise the message is decoded only at
                // EndOfMessage; a 40960-byte message arrives as 16384, 16384 and 8192 bytes and
                // reaches onReceive once.
                if (result.MessageType == WebSocketMessageType.Close)
                {
                    await CloseWebSocket().ConfigureAwait(false);
                }
                else if (result.EndOfMessage)
                {
                    var bytes = _webSocketStream.ToArray();
                    var message = Encoding.UTF8.GetString(bytes);
                    _onReceive(message);
                    _webSocketStream = new MemoryStream();
                }

                // Re-arms the receive; after a close _webSocket is null, so the task becomes null
                // and Listen stops watching the socket.
                _webSocketTask = _webSocket?.ReceiveAsync(_webSocketBuffer, CancellationToken.None).AsTask();
            }
        }

        private async Task CloseWebSocket()
        {
            if (_webSocket != null)
            {
                try
                {
                    // Close errors are only logged, so the socket is disposed and cleared either
                    // way.
                    await _webSocket.CloseAsync(WebSocketCloseStatus.NormalClosure, "close", CancellationToken.None).ConfigureAwait(false);
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.ToString());
                }
                _webSocket.Dispose();
                _webSocket = null;
            }

            // These resets and the onConnect(false) call happen on every call, even when no socket
            // was open.
            _webSocketTask = null;
            _webSocketStream = new MemoryStream();
            _onConnect(false);
        }

        private async Task ProcessWebSocketConnect(HttpListenerContext context)
        {
            var path = context.Request.RawUrl ?? "";

            // The path must be exactly "/" plus the target id, compared case-insensitively;
            // anything else gets 404.
            if (!path.Equals($"/{_targetId}", StringComparison.OrdinalIgnoreCase))
            {
                SendWebResponse(context, "not found", "text/plain", HttpStatusCode.NotFound);
                return;
            }

            // A second client is refused with 400 while a session is open, so at most one debugger
            // is attached.
            var wsContext = _webSocket == null ? await context.AcceptWebSocketAsync(null).ConfigureAwait(false) : null;
            if (wsContext != null)
            {
                _webSocket = wsContext.WebSocket;
                _onConnect(true);
                _webSocketStopwatch.Restart();
                // Arming the first receive makes Listen begin watching the socket on its next
                // turn.
                _webSocketTask = _webSocket.ReceiveAsync(_webSocketBuffer, CancellationToken.None).AsTask();
            }
            else
            {
                SendWebResponse(context, "debugger already connected", "text/plain", HttpStatusCode.BadRequest);
            }
        }

        public void SendMessage(string message)
        {
            var data = System.Text.Encoding.UTF8.GetBytes(message);

            try
            {
                // Does nothing when no session is open.
                _webSocket?.SendAsync(data, WebSocketMessageType.Text, true, CancellationToken.None);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
            }
        }

        public void SendConsoleLog(string type, string message)
        {
            // Types outside the listed set are sent as "log".
            var messageType = type switch
            {
                "log" => "log",
                "trace" => "trace",
                "debug" => "debug",
                "info" => "info",
                "warning" => "warning",
                "error" => "error",
                _ => "log",
            };

            // Both values go through JsonSerializer.Serialize, so quotes and control characters in
            // the message are escaped into valid JSON strings; the context id and timestamp are
            // always 0.
            this.SendMessage($@"
            {{
                ""method"": ""Runtime.consoleAPICalled"",
                ""params"": {{
                    ""type"": {JsonSerializer.Serialize(messageType)},
                    ""args"": [
                        {{
                            ""type"": ""string"",
                            ""value"": {JsonSerializer.Serialize(message)}
                        }}
                    ],
                    ""executionContextId"": 0,
                    ""timestamp"": 0
                }}
            }}
        ");
        }

        private void ProcessWebRequest(HttpListenerContext context)
        {
            var path = context.Request.RawUrl ?? "";

            if (path.Equals($"/json", StringComparison.OrdinalIgnoreCase) ||
                path.Equals($"/json/list", StringComparison.OrdinalIgnoreCase))
            {
                // While a debugger is attached, the entry leaves out the frontend and
                // webSocketDebuggerUrl fields, so discovery clients get no address to connect to.
                if (_webSocket != null)
                {
                    SendWebResponse(context, @$"[{{
                            ""id"": ""{_targetId}"",
                            ""type"": ""node"",
                            ""description"": ""Bravaza.CSharpV8"",
                            ""title"": ""Bravaza.CSharpV8"",
                            ""url"": ""Bravaza.CSharpV8"",
                            ""faviconUrl"": ""{_faviconUrl}""
                        }}]", "application/json");
                }
                else
                {
                    // Host and port echo the request URL, so the advertised links use the name and
                    // port the client reached.
                    var host = context.Request?.Url?.Host ?? "localhost";
                    var port = context.Request?.Url?.Port ?? 32899;
                    
                    SendWebResponse(context, @$"[{{
                            ""id"": ""{_targetId}"",
                            ""type"": ""node"",
                            ""description"": ""Bravaza.CSharpV8"",
                            ""title"": ""Bravaza.CSharpV8"",
                            ""url"": ""Bravaza.CSharpV8"",
                            ""faviconUrl"": ""{_faviconUrl}"",
                            ""devtoolsFrontendUrl"": ""devtools://devtools/bundled/js_app.html?experiments=true&v8only=true&ws={host}:{port}/{_targetId}"",
                            ""devtoolsFrontendUrlCompat"": ""devtools://devtools/bundled/inspector.html?experiments=true&v8only=true&ws={host}:{port}/{_targetId}"",
                            ""webSocketDebuggerUrl"": ""ws://{host}:{port}/{_targetId}""
                        }}]", "application/json");
                }
                return;
            }
            else if (path.Equals($"/json/version", StringComparison.OrdinalIgnoreCase))
            {
                SendWebResponse(context, @"{
                        ""Browser"": ""Bravaza.CSharpV8/v0.0.1"",
                        ""Protocol-Version"": ""1.1""
                    }", "application/json");
                return;
            }
            else if (path.StartsWith($"/json/activate/", StringComparison.OrdinalIgnoreCase))
            {
                // 15 is the length of "/json/activate/", so the slice is the requested id; a match
                // only answers "ok".
                if (path[15..].Equals(_targetId, StringComparison.OrdinalIgnoreCase))
                {
                    SendWebResponse(context, "ok", "text/plain");
                }
                else
                {
                    SendWebResponse(context, "not found", "text/plain", HttpStatusCode.NotFound);
                }
                return;
            }
            else if (path.StartsWith($"/json/close/", StringComparison.OrdinalIgnoreCase))
            {
                // 12 is the length of "/json/close/"; a match answers "ok" and leaves any session
                // open.
                if (path[12..].Equals(_targetId, StringComparison.OrdinalIgnoreCase))
                {
                    SendWebResponse(context, "ok", "text/plain");
                }
                else
                {
                    SendWebResponse(context, "not found", "text/plain", HttpStatusCode.NotFound);
                }
                return;
            }
            else if (path.StartsWith($"/json/new?", StringComparison.OrdinalIgnoreCase) ||
                path.Equals($"/json/protocol", StringComparison.OrdinalIgnoreCase))
            {
                // These two recognised endpoints answer 501, distinguishing them from unknown
                // paths.
                SendWebResponse(context, "not implemented", "text/plain", HttpStatusCode.NotImplemented);
                return;
            }

            // Every other path, including the bare root, gets 404.
            SendWebResponse(context, "not found", "text/plain", HttpStatusCode.NotFound);
        }

        private static void SendWebResponse(HttpListenerContext context, string content, string contentType = "application/json", HttpStatusCode statusCode = HttpStatusCode.OK)
        {
            var bytes = Encoding.UTF8.GetBytes(content);
            // Disposing the response closes it and finishes the reply; charset=utf-8 is appended
            // because the body is always UTF-8 encoded.
            using (context.Response)
            {
                context.Response.ContentType = contentType + "; charset=utf-8";
                context.Response.StatusCode = (int)statusCode;
                context.Response.OutputStream.Write(bytes);
            }
        }
    }
}
