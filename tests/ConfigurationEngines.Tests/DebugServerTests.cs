/*
 * Checks that the debug server takes one WebSocket debugger at a time. A second connect to the
 * same target URL fails, while the HTTP target list keeps answering and the first socket stays
 * open.
 */
using System.Net;
using System.Net.Sockets;
using System.Net.WebSockets;
using System.Text.Json;
using Bravaza.CSharpV8.Core;
using Xunit;

namespace ConfigurationEngines.Tests;

public class DebugServerTests
{
    [Fact]
    public async Task A_second_debugger_is_refused_and_the_first_session_and_server_stay_up()
    {
        // Binding to port 0 lets the OS choose a free port. Stopping the listener releases that
        // port so the server can listen on it.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();

        using var server = new CSharpV8DebugServer(port, false, _ => { }, _ => { });
        server.Start();
        using var http = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        var list = await http.GetStringAsync($"http://127.0.0.1:{port}/json/list");
        // The first target's webSocketDebuggerUrl from /json/list is the address both clients
        // connect to.
        var url = new Uri(JsonDocument.Parse(list).RootElement[0].GetProperty("webSocketDebuggerUrl").GetString()!);

        using var first = new ClientWebSocket();
        await first.ConnectAsync(url, CancellationToken.None);
        using var second = new ClientWebSocket();
        // ClientWebSocket reports a refused handshake as a WebSocketException.
        await Assert.ThrowsAnyAsync<WebSocketException>(() => second.ConnectAsync(url, CancellationToken.None));

        Assert.Contains("Bravaza.CSharpV8", await http.GetStringAsync($"http://127.0.0.1:{port}/json/list"));
        Assert.Equal(WebSocketState.Open, first.State);
        // The first session closes with a normal closure before the sockets and the server are
        // disposed.
        await first.CloseAsync(WebSocketCloseStatus.NormalClosure, "done", CancellationToken.None);
    }
}
