/*
 * Compiles C# script bodies into action sets bound to a host object and invokes them by name. A
 * third test checks that the debug server advertises its WebSocket target on localhost.
 */
using System.Net;
using System.Net.Sockets;
using Bravaza.CSharpV8.Core;
using Bravaza.CSharpV8.Scripting;
using Xunit;

namespace ConfigurationEngines.Tests;

/// <summary>
/// The script body changes Total without qualifying it, so Total is read back here after the calls.
/// </summary>
public class ScriptHost
{
    public double Total { get; set; }
}

public class ScriptTests
{
    [Fact]
    public void Runs_a_csharp_script_action_against_its_host_object()
    {
        // The with expression copies the default options with C# turned on. The same options serve
        // both the pool and entry.Create.
        var options = ScriptOptions.Default with { EnableCSharp = true };
        using var entry = CSharpPool.Create(options).CreateEntry();
        var host = new ScriptHost();
        // Add adds value * 2 each time: 2.5 adds 5.0 and 1.0 adds 2.0, giving 7.0.
        var script = new Script("public void Add(double value) { Total += value * 2; }", Path.Combine(Path.GetTempPath(), "add.csx"));

        var actions = entry.Create(script, null!, host, options);
        actions.Invoke("Add", [2.5]);
        actions.Invoke("Add", [1.0]);

        Assert.Equal(7.0, host.Total);
        // Invoking a name the script does not define throws a ScriptException.
        Assert.Throws<ScriptException>(() => actions.Invoke("Remove", []));
    }

    [Fact]
    public void A_script_that_does_not_compile_throws_ScriptException()
    {
        var options = ScriptOptions.Default with { EnableCSharp = true };
        using var entry = CSharpPool.Create(options).CreateEntry();

        // A compile error is reported as a ScriptException whose message carries the compiler text
        // containing "error".
        var ex = Assert.Throws<ScriptException>(() => entry.Create(new Script("public void Broken( { }", "broken.csx"), null!, new ScriptHost(), options));
        Assert.Contains("error", ex.Message);
    }

    [Fact]
    public async Task Debug_server_answers_the_target_list_on_localhost()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();

        using var server = new CSharpV8DebugServer(port, false, _ => { }, _ => { });
        server.Start();
        using var http = new HttpClient();
        var list = await http.GetStringAsync($"http://127.0.0.1:{port}/json/list");

        // The target list must name a ws URL on the same port the HTTP request used.
        Assert.Contains($"ws://127.0.0.1:{port}/", list);
    }
}
