/*
 * Owns a native V8 runtime handle, the engines made from it, the GCHandles of delegates given to
 * native code, and an optional debug server. When debugging is on, the server passes inspector
 * requests from a client into the runtime, and a response callback sends the runtime's replies
 * back out. With pauseOnStart the constructor blocks until the first response arrives, then waits
 * for response traffic to go quiet. Disposal, explicit or by finalizer, stops the server, disposes
 * engines, deletes the native runtime and only then frees the callback handles.
 */
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;

using static Bravaza.CSharpV8.Core.CSharpV8Library;

namespace Bravaza.CSharpV8.Core;

public sealed unsafe class CSharpV8Runtime : IDisposable
{
    internal CSharpV8RuntimeInternal* Handle;
    readonly bool _enableDebug, _pauseOnStart;
    /// <summary>
    /// GCHandles for every delegate passed to native code, freed only after the native runtime is
    /// deleted.
    /// </summary>
    readonly List<GCHandle> _callbacks;
    /// <summary>
    /// Engines registered through AddEngine and RemoveEngine. Those still present at disposal are
    /// disposed along with the runtime.
    /// </summary>
    readonly HashSet<CSharpV8Engine> _engines;
    readonly CSharpV8DebugServer? _debugServer;
    readonly Action<string, string>? _protocolCallback;
    bool _disposed;

    public CSharpV8Runtime(
        bool enableDebug = false,
        int debugPort = 32899,
        bool remoteDebug = false,
        bool pauseOnStart = false,
        Action<string, string>? protocolCallback = null,
        Action? connectCallback = null)
    {
        // The native calls here return 0 on success. Any other code means the runtime was not
        // created.
        if (CSharpV8Runtime_CreateRuntime(
            enableDebug ? 1 : 0,
            pauseOnStart ? 1 : 0,
            out Handle) != 0)
        {
            // A failed create leaves no usable runtime, so construction fails.
            Handle = null;
            // Without this the finalizer would run DisposeInternal on a half-built object whose
            // _callbacks and _engines are still null.
            GC.SuppressFinalize(this);
            throw new InvalidOperationException("Failed to create the V8 runtime.");
        }
        _callbacks = [];
        _engines = [];
        _enableDebug = enableDebug;
        _pauseOnStart = pauseOnStart;
        _protocolCallback = protocolCallback;

        if (_enableDebug)
        {
            // The first handler forwards each debugger request to the runtime. The second reports
            // connection changes, and on disconnect it sends an empty request to the runtime.
            _debugServer = new CSharpV8DebugServer(debugPort, remoteDebug, message =>
            {
                _protocolCallback?.Invoke("inspector request", message);
                SendInspectorRequest(message);
            }, connected =>
            {
                _protocolCallback?.Invoke("inspector connected", connected.ToString());
                if (connected)
                    connectCallback?.Invoke();
                else
                    SendInspectorRequest(string.Empty);
            });
            if (_pauseOnStart)
            {
                using var me = new ManualResetEvent(false);
                // A separate nullable copy lets the callback signal only once and then drop the
                // event. The using disposes the event when this block ends, and later responses
                // must not touch it.
                ManualResetEvent? startEvent = me;
                int responseCount = 0;
                _debugServer.Start();
                SetInspectorResponseCallback(message =>
                {
                    _protocolCallback?.Invoke("inspector response", message);
                    _debugServer.SendMessage(message);
                    if (startEvent is not null)
                    {
                        startEvent.Set();
                        startEvent = null;
                    }
                    Interlocked.Increment(ref responseCount);
                });
                // Waits with no timeout until the runtime produces its first inspector response.
                me.WaitOne();
                int prevResponseCount = 0;
                // Runs at most 5 rounds of 2 seconds and stops at the first round with no new
                // responses. For example, if responses arrive during the first two rounds and none
                // during the third, it returns after about 6 seconds. The longest wait is about 10
                // seconds.
                for (int retry = 0; retry < 5; ++retry)
                {
                    prevResponseCount = Volatile.Read(ref responseCount);
                    Thread.Sleep(2000);
                    if (prevResponseCount == Volatile.Read(ref responseCount))
                        break;
                }
            }
            else
            {
                _debugServer.Start();
                SetInspectorResponseCallback(message =>
                {
                    _protocolCallback?.Invoke("inspector response", message);
                    _debugServer.SendMessage(message);
                });
            }
        }
    }

    ~CSharpV8Runtime()
    {
        DisposeInternal();
    }

    public static void Initialize()
    {
        CSharpV8Runtime_Initialize(Process.GetCurrentProcess().MainModule?.FileName ?? "");
    }

    public void Dispose()
    {
        DisposeInternal();
        GC.SuppressFinalize(this);
    }

    internal void AddCallbackHandle(GCHandle handle)
    {
        lock (_callbacks)
        {
            _callbacks.Add(handle);
        }
    }

    internal void AddEngine(CSharpV8Engine engine)
    {
        lock (_engines)
        {
            _engines.Add(engine);
        }
    }

    internal void RemoveEngine(CSharpV8Engine engine)
    {
        lock (_engines)
        {
            _engines.Remove(engine);
        }
    }

    /// <summary>
    /// The _disposed flag makes repeated calls do nothing after the first.
    /// </summary>
    void DisposeInternal()
    {
        if (!_disposed)
        {
            _debugServer?.Dispose();
            lock (_engines)
            {
                // Iterates over a snapshot so the set may change while engines are disposed.
                // RemoveEngine takes the same lock, which the same thread can re-enter.
                foreach (var engine in _engines.ToArray())
                    engine?.Dispose();
            }
            // The runtime is deleted before the handles are freed, so native code never holds a
            // delegate that has already been released.
            CSharpV8Runtime_Delete(Handle);
            lock (_callbacks)
            {
                foreach (var x in _callbacks)
                    x.Free();
            }
            Handle = null;
            _disposed = true;
            GC.KeepAlive(this);
        }
    }

    public void ConsoleLog(string type, string message)
    {
        _debugServer?.SendConsoleLog(type, message);
    }

    public bool ClearCachedData()
    {
        bool r = CSharpV8Runtime_ClearCachedData(Handle) == 0;
        GC.KeepAlive(this);
        return r;
    }

    public CSharpV8Engine CreateEngine()
    {
        var r = new CSharpV8Engine(this);
        GC.KeepAlive(this);
        return r;
    }

    public CSharpV8ObjectTemplate CreateObjectTemplate(string name)
    {
        CSharpV8ObjectTemplateInternal* handle;
        // The native return code is ignored. The output handle is wrapped as returned.
        CSharpV8Runtime_CreateObjectTemplate(Handle, name, out handle);
        var r = new CSharpV8ObjectTemplate(this, handle);
        GC.KeepAlive(this);
        return r;
    }

    public void ResetDebugSession()
    {
        CSharpV8Runtime_ResetDebugSession(Handle);
        GC.KeepAlive(this);
    }

    public void SendInspectorRequest(string message)
    {
        CSharpV8Runtime_SendInspectorRequest(Handle, message);
        GC.KeepAlive(this);
    }

    public void SetInspectorResponseCallback(Action<string> func)
    {
        // The size argument gives the character width. With 1 the data is read as UTF-8 bytes,
        // otherwise as UTF-16 characters, and length is passed as the count.
        var callback = new CSharpV8InspectorCallback((data, length, size) =>
        {
            try
            {
                string text;
                if (size == 1)
                    text = Marshal.PtrToStringUTF8(data, length)!;
                else
                    text = Marshal.PtrToStringUni(data, length)!;
                func(text);
            }
            catch (Exception exc)
            {
                // The exception is printed and swallowed so it never propagates into the native
                // caller.
                Console.WriteLine($"error unhandled exception in inspector response callback: {exc}");
            }
        });
        GCHandle callbackHandle = GCHandle.Alloc(callback);
        // Each call adds one more handle, and every handle stays allocated until the runtime is
        // disposed.
        AddCallbackHandle(callbackHandle);
        CSharpV8Runtime_SetInspectorResponseCallback(Handle, callback);
        GC.KeepAlive(this);
    }

    public static string GetV8Version()
    {
        // The native call returns a pointer to UTF-8 text. A null result becomes an empty string.
        return Marshal.PtrToStringUTF8((nint)CSharpV8Runtime_GetV8Version()) ?? "";
    }

    public bool StartProfiling(string name)
    {
        var r = CSharpV8Runtime_StartProfiling(Handle, name) == 0;
        GC.KeepAlive(this);
        return r;
    }

    public string StopProfiling(string name) 
    {
        var s = CSharpV8Runtime_StopProfiling(Handle, name);
        GC.KeepAlive(this);
        return s!;
    }
}
