using System.Collections.Concurrent;
using System.Linq;
using System.Runtime.InteropServices;

namespace Bravaza.CSharpV8.Core;

/// <summary>
/// Wraps one native engine handle. The host-side delegates and objects that native code may call
/// back into are pinned by GCHandles in _callbacks. Promises still waiting for a result are tracked
/// in _tasks, keyed by native promise id.
/// </summary>
public sealed partial class CSharpV8Engine : IDisposable
{
    private readonly ConcurrentDictionary<IntPtr, TaskCompletionSource<object?>> _tasks;
    private readonly CSharpV8Runtime _runtime;
    private readonly List<GCHandle> _callbacks;
    private readonly bool _runtimeOwned;
    private Func<string, Exception>? _createExceptionCallback;
    private Action<string?>? _promiseRejectedCallback;
    private unsafe CSharpV8EngineInternal* _handle;
    private bool _disposed;

    public unsafe bool IsDisposed => _handle == null;

    /// <summary>
    /// Create a new engine with default runtime.
    /// </summary>
    /// <param name="enableDebug">Enable the V8 inspector protocol on the given port for this engine</param>
    /// <param name="debugPort">Sets the port to use if the engine is in debug mode</param>
    /// <param name="remoteDebug">Enables remote debugging when true</param>
    /// <param name="pauseOnStart">Requests that the debugger pause execution initially</param>
    /// <exception cref="InvalidOperationException">Thrown when the native engine can't be created.</exception>
    public unsafe CSharpV8Engine(bool enableDebug = false, int debugPort = 32899, bool remoteDebug = false, bool pauseOnStart = false)
    {
        _tasks = new ConcurrentDictionary<IntPtr, TaskCompletionSource<object?>>();
        _runtime = new CSharpV8Runtime(enableDebug, debugPort, remoteDebug, pauseOnStart, null, null);
        _runtimeOwned = true;

        // A non-zero status means creation failed. The handle is forced to null, the owned runtime
        // is released and the constructor throws.
        if (CSharpV8Library.CSharpV8Runtime_CreateEngine(_runtime.Handle, out _handle) != 0)
        {
            _handle = (CSharpV8EngineInternal*)IntPtr.Zero;
            _runtime.Dispose();
            GC.SuppressFinalize(this);
            throw new InvalidOperationException("The native engine could not be created.");
        }

        _callbacks = new List<GCHandle>();
        _runtime.AddEngine(this);
        // Native code calls this when it releases a host object it received as a GCHandle pointer.
        // The handle is freed here, which lets the managed object be collected.
        SetWeakCallback(handle => GCHandle.FromIntPtr(handle).Free());
        // These three registrations come after _callbacks exists, because each one adds the
        // GCHandle for its delegate to that list.
        SetPromiseCallback(PromiseCallback);
        SetPromiseRejectCallbackNative(PromiseRejectCallbackNative);
    }

    /// <summary>
    /// Create a new engine with given runtime.
    /// </summary>
    /// <param name="runtime">Runtime to use to create the engine.</param>
    /// <exception cref="InvalidOperationException">Thrown when the native engine can't be created.</exception>
    internal unsafe CSharpV8Engine(CSharpV8Runtime runtime)
    {
        // In this constructor the native engine is created before the other fields are assigned.
        // The runtime is borrowed: _runtimeOwned is false, so Dispose leaves the runtime alive for
        // the other engines that share it.
        if (CSharpV8Library.CSharpV8Runtime_CreateEngine(runtime.Handle, out _handle) != 0)
        {
            _handle = (CSharpV8EngineInternal*)IntPtr.Zero;
            GC.SuppressFinalize(this);
            throw new InvalidOperationException("The native engine could not be created.");
        }

        _tasks = new ConcurrentDictionary<IntPtr, TaskCompletionSource<object?>>();
        _runtime = runtime;
        _runtimeOwned = false;

        _callbacks = new List<GCHandle>();
        _runtime.AddEngine(this);
        SetWeakCallback(handle => GCHandle.FromIntPtr(handle).Free());
        SetPromiseCallback(PromiseCallback);
        SetPromiseRejectCallbackNative(PromiseRejectCallbackNative);
    }

    ~CSharpV8Engine()
    {
        // The finalizer runs the same teardown, so native memory and the pinned delegates are
        // released even when Dispose is never called.
        DisposeInternal();
    }

    public void Dispose()
    {
        DisposeInternal();
        GC.SuppressFinalize(this);
    }

    private unsafe void DisposeInternal()
    {
        // The _disposed guard makes repeated Dispose calls, and a Dispose followed by
        // finalization, do the teardown only once.
        if (!_disposed)
        {
            // The native engine is deleted before the delegate handles are freed. Native code
            // could otherwise call into a delegate that has already been released.
            CSharpV8Library.CSharpV8Engine_Delete(_handle);

            foreach (var callback in _callbacks)
            {
                callback.Free();
            }

            _runtime?.RemoveEngine(this);
            // Only a runtime created by the public constructor is disposed here. A runtime passed
            // in from outside belongs to the caller.
            if (_runtimeOwned) _runtime?.Dispose();
            _handle = null;
            _disposed = true;
        }
    }

    public unsafe string GetLastError()
    {
        // A null native string becomes "", so callers never receive null.
        string? ret = Marshal.PtrToStringUTF8((IntPtr)CSharpV8Library.CSharpV8Engine_GetLastError(_handle));
        if (ret == null) ret = "";
        return ret;
    }

    public unsafe string GetStackTrace()
    {
        string? ret = Marshal.PtrToStringUTF8((IntPtr)CSharpV8Library.CSharpV8Engine_GetStackTrace(_handle));
        if (ret == null) ret = "";
        return ret;
    }

    public bool StartProfiling(string name)
    {
        // Profiling goes through the runtime, so the name space for profiling sessions is that of
        // the runtime, not of this engine.
        return _runtime.StartProfiling(name);
    }

    public string StopProfiling(string name)
    {
        return _runtime.StopProfiling(name);
    }

    /// <summary>
    /// Create a template object for a host object.
    /// Use a template to provide properties and methods to one or more
    /// host objects.
    /// </summary>
    /// <param name="name">The name of this object</param>
    /// <returns>An object template</returns>
    public CSharpV8ObjectTemplate CreateObjectTemplate(string name)
    {
        var ret = _runtime.CreateObjectTemplate(name);
        return ret;
    }

    /// <summary>
    /// Adds a global host object function
    /// </summary>
    /// <param name="name">name of function</param>
    /// <param name="func">function callback, will be called with a <see cref="CSharpV8CallInfo" /></param>
    /// <returns>Whether functions succeeds.</returns>
    public unsafe bool AddGlobalFunction(string name, Action<CSharpV8CallInfo, object?> func)
    {
        // Exceptions thrown by the host function are turned into a script error through
        // ThrowErrorResult. They are not allowed to unwind across the native boundary.
        var del = new CSharpV8Library.CSharpV8FunctionCallback((info, _) =>
        {
            CSharpV8CallInfo callInfo = new CSharpV8CallInfo(info);
            try
            {
                func.Invoke(callInfo, null!);
            }
            catch (Exception e)
            {
                callInfo.ThrowErrorResult(e.ToString());
            }
        });

        // The GCHandle keeps the delegate from being collected while native code holds its
        // function pointer. The handle is freed in DisposeInternal.
        var handle = GCHandle.Alloc(del);
        _callbacks.Add(handle);

        var ret = CSharpV8Library.CSharpV8Engine_AddGlobalFunction(_handle, name, del) == 0;
        return ret;
    }

    /// <summary>
    /// Adds a global host object.
    /// </summary>
    /// <param name="name">name of the object</param>
    /// <param name="objectTemplate">host object defintion</param>
    /// <param name="obj">managed object to dispatch any operations to</param>
    /// <returns>Whether function succeeds</returns>
    public unsafe bool AddGlobalObject(string name, CSharpV8ObjectTemplate objectTemplate, object? obj)
    {
        // A null object is passed as a zero pointer, so no GCHandle is allocated.
        if (obj == null)
        {
            var ret = CSharpV8Library.CSharpV8Engine_AddGlobalObject(_handle, name, objectTemplate.Handle, IntPtr.Zero) == 0;
            return ret;
        }

        var handle = GCHandle.Alloc(obj);
        var handlePtr = GCHandle.ToIntPtr(handle);

        var ret2 = CSharpV8Library.CSharpV8Engine_AddGlobalObject(_handle, name, objectTemplate.Handle, handlePtr) == 0;
        // On success native code owns the handle, and it is released later through the weak
        // callback. On failure no one else will release it, so it is freed here.
        if (!ret2)
        {
            handle.Free();
        }

        return ret2;
    }

    /// <summary>
    /// Sets a deferred promise resolver result, called when returning a promise from a function callback.
    /// </summary>
    /// <param name="id">promise token value</param>
    /// <param name="success">Value indicating whether the promise succeeded or not</param>
    /// <returns>Whether function succeeded.</returns>
    public unsafe bool SetPromiseResolverResult(IntPtr id, bool success)
    {
        // 1 and 0 are how success is encoded for the native call. The same encoding is used for
        // booleans in every resolver method.
        var ret = CSharpV8Library.CSharpV8Engine_SetPromiseResolverResult(_handle, id, success ? 1 : 0) == 0;
        // The message loop is pumped right after resolving, so script continuations that wait on
        // this promise run before the call returns.
        RunMessageLoop();

        return ret;
    }

    /// <summary>
    /// Sets a deferred promise resolver null result, called when returning a promise from a function callback.
    /// </summary>
    /// <param name="id">promise token value</param>
    /// <param name="success">Value indicating whether the promise succeeded or not</param>
    /// <returns>Whether function succeeded.</returns>
    public unsafe bool SetPromiseResolverNullResult(IntPtr id, bool success)
    {
        var ret = CSharpV8Library.CSharpV8Engine_SetPromiseResolverNullResult(_handle, id, success ? 1 : 0) == 0;
        RunMessageLoop();

        return ret;
    }

    /// <summary>
    /// Sets a deferred promise resolver boolean result, called when returning a promise from a function callback.
    /// </summary>
    /// <param name="id">promise token value</param>
    /// <param name="success">Value indicating whether the promise succeeded or not</param>
    /// <param name="value">Result to be returned</param>
    /// <returns>Whether function succeeded.</returns>
    public unsafe bool SetPromiseResolverBooleanResult(IntPtr id, bool success, bool value)
    {
        var ret = CSharpV8Library.CSharpV8Engine_SetPromiseResolverBooleanResult(_handle, id, success ? 1 : 0, value ? 1 : 0) == 0;
        RunMessageLoop();

        return ret;
    }

    /// <summary>
    /// Sets a deferred promise resolver number result, called when returning a promise from a function callback.
    /// </summary>
    /// <param name="id">promise token value</param>
    /// <param name="success">Value indicating whether the promise succeeded or not</param>
    /// <param name="value">Result to be returned</param>
    /// <returns>Whether function succeeded.</returns>
    public unsafe bool SetPromiseResolverNumberResult(IntPtr id, bool success, double value)
    {
        var ret = CSharpV8Library.CSharpV8Engine_SetPromiseResolverNumberResult(_handle, id, success ? 1 : 0, value) == 0;
        RunMessageLoop();

        return ret;
    }

    /// <summary>
    /// Sets a deferred promise resolver string result, called when returning a promise from a function callback.
    /// </summary>
    /// <param name="id">promise token value</param>
    /// <param name="success">Value indicating whether the promise succeeded or not</param>
    /// <param name="value">Result to be returned</param>
    /// <returns>Whether function succeeded.</returns>
    public unsafe bool SetPromiseResolverStringResult(IntPtr id, bool success, string? value)
    {
        bool ret;
        // A null string resolves the promise with null rather than an empty string.
        if (value == null)
        {
            ret = CSharpV8Library.CSharpV8Engine_SetPromiseResolverNullResult(_handle, id, success ? 1 : 0) == 0;
        }
        else
        {
            // The string is pinned only for the duration of the call. Length is a count of UTF-16
            // characters, not bytes, so native code must copy the data before returning.
            fixed (char* valuePtr = value)
            {
                ret = CSharpV8Library.CSharpV8Engine_SetPromiseResolverStringResult(_handle, id, success ? 1 : 0, valuePtr, value.Length) == 0;
            }
        }
        RunMessageLoop();

        return ret;
    }

    /// <summary>
    /// Sets a deferred promise resolver script object result, called when returning a promise from a function callback.
    /// Takes JSON and returns a Script object.
    /// </summary>
    /// <param name="id">promise token value</param>
    /// <param name="success">Value indicating whether the promise succeeded or not</param>
    /// <param name="jsonValue">Result to be returned</param>
    /// <returns>Whether function succeeded.</returns>
    public unsafe bool SetPromiseResolverScriptObjectResult(IntPtr id, bool success, string? jsonValue)
    {
        bool ret;
        // A null JSON value resolves the promise with null instead of being parsed.
        if (jsonValue == null)
        {
            ret = CSharpV8Library.CSharpV8Engine_SetPromiseResolverNullResult(_handle, id, success ? 1 : 0) == 0;
        }
        else
        {
            fixed (char* valuePtr = jsonValue)
            {
                ret = CSharpV8Library.CSharpV8Engine_SetPromiseResolverScriptObjectResult(_handle, id, success ? 1 : 0, valuePtr, jsonValue.Length) == 0;
            }
        }
        RunMessageLoop();

        return ret;
    }

    /// <summary>
    /// Sets a deferred promise resolver host object value, called when returning a promise from a function callback.
    /// </summary>
    /// <param name="id">promise token value</param>
    /// <param name="success">Value indicating whether the promise succeeded or not</param>
    /// <param name="name">The name of this host object. The name must
    /// have been created from an object template using <see cref="CSharpV8ObjectTemplate.CreateObjectTemplate"/>.
    /// </param>
    /// <param name="obj">
    /// The object to track.
    /// </param>
    /// <returns>Whether function succeeded.</returns>
    public unsafe bool SetPromiseResolverHostObjectResult(IntPtr id, bool success, string? name, object? obj)
    {
        bool ret;
        // If either the name or the object is null, the promise resolves with null and no handle
        // is allocated.
        if (name == null || obj == null)
        {
            ret = CSharpV8Library.CSharpV8Engine_SetPromiseResolverNullResult(_handle, id, success ? 1 : 0) == 0;
        }
        else
        {
            // The handle is allocated before the call. On success native code takes ownership and
            // releases it through the weak callback; on failure it is freed just below.
            var handle = GCHandle.Alloc(obj);
            var handlePtr = GCHandle.ToIntPtr(handle);

            fixed (char* namePtr = name)
            {
                ret = CSharpV8Library.CSharpV8Engine_SetPromiseResolverHostObjectResult(_handle, id, success ? 1 : 0, namePtr, handlePtr) == 0;
            }

            if (!ret)
            {
                handle.Free();
            }
        }
        RunMessageLoop();

        return ret;
    }

    /// <summary>
    /// Sets an deferred promise resolver Int8Array result, called when returning a promise from a function callback.
    /// </summary>
    /// <param name="id">promise token value</param>
    /// <param name="success">Value indicating whether the promise succeeded or not</param>
    /// <param name="array">Result array value to be returned</param>
    /// <returns>Whether function succeeded.</returns>
    public unsafe bool SetPromiseResolverInt8ArrayResult(IntPtr id, bool success, ReadOnlySpan<sbyte> array)
    {
        bool ret;
        // An empty span gives a null pointer together with length 0. The span is pinned only while
        // the native call runs, so the native side must copy the data. Every typed-array resolver
        // below follows this same rule.
        fixed (sbyte* valuePtr = &array.GetPinnableReference())
        {
            ret = CSharpV8Library.CSharpV8Engine_SetPromiseResolverInt8ArrayResult(_handle, id, success ? 1 : 0, valuePtr, array.Length) == 0;
        }
        RunMessageLoop();

        return ret;
    }

    /// <summary>
    /// Sets an deferred promise resolver Uint8Array result, called when returning a promise from a function callback.
    /// </summary>
    /// <param name="id">promise token value</param>
    /// <param name="success">Value indicating whether the promise succeeded or not</param>
    /// <param name="array">Result array value to be returned</param>
    /// <returns>Whether function succeeded.</returns>
    public unsafe bool SetPromiseResolverUint8ArrayResult(IntPtr id, bool success, ReadOnlySpan<byte> array)
    {
        bool ret;
        fixed (byte* valuePtr = &array.GetPinnableReference())
        {
            ret = CSharpV8Library.CSharpV8Engine_SetPromiseResolverUint8ArrayResult(_handle, id, success ? 1 : 0, valuePtr, array.Length) == 0;
        }
        RunMessageLoop();

        return ret;
    }

    /// <summary>
    /// Sets an deferred promise resolver Uint8ClampedArray result, called when returning a promise from a function callback.
    /// </summary>
    /// <param name="id">promise token value</param>
    /// <param name="success">Value indicating whether the promise succeeded or not</param>
    /// <param name="array">Result array value to be returned</param>
    /// <returns>Whether function succeeded.</returns>
    public unsafe bool SetPromiseResolverUint8ClampedArrayResult(IntPtr id, bool success, ReadOnlySpan<byte> array)
    {
        bool ret;
        fixed (byte* valuePtr = &array.GetPinnableReference())
        {
            ret = CSharpV8Library.CSharpV8Engine_SetPromiseResolverUint8ClampedArrayResult(_handle, id, success ? 1 : 0, valuePtr, array.Length) == 0;
        }
        RunMessageLoop();

        return ret;
    }

    /// <summary>
    /// Sets an deferred promise resolver Int16Array result, called when returning a promise from a function callback.
    /// </summary>
    /// <param name="id">promise token value</param>
    /// <param name="success">Value indicating whether the promise succeeded or not</param>
    /// <param name="array">Result array value to be returned</param>
    /// <returns>Whether function succeeded.</returns>
    public unsafe bool SetPromiseResolverInt16ArrayResult(IntPtr id, bool success, ReadOnlySpan<short> array)
    {
        bool ret;
        fixed (short* valuePtr = &array.GetPinnableReference())
        {
            ret = CSharpV8Library.CSharpV8Engine_SetPromiseResolverInt16ArrayResult(_handle, id, success ? 1 : 0, valuePtr, array.Length) == 0;
        }
        RunMessageLoop();

        return ret;
    }

    /// <summary>
    /// Sets an deferred promise resolver Uint16Array result, called when returning a promise from a function callback.
    /// </summary>
    /// <param name="id">promise token value</param>
    /// <param name="success">Value indicating whether the promise succeeded or not</param>
    /// <param name="array">Result array value to be returned</param>
    /// <returns>Whether function succeeded.</returns>
    public unsafe bool SetPromiseResolverUint16ArrayResult(IntPtr id, bool success, ReadOnlySpan<ushort> array)
    {
        bool ret;
        fixed (ushort* valuePtr = &array.GetPinnableReference())
        {
            ret = CSharpV8Library.CSharpV8Engine_SetPromiseResolverUint16ArrayResult(_handle, id, success ? 1 : 0, valuePtr, array.Length) == 0;
        }
        RunMessageLoop();

        return ret;
    }

    /// <summary>
    /// Sets an deferred promise resolver Int32Array result, called when returning a promise from a function callback.
    /// </summary>
    /// <param name="id">promise token value</param>
    /// <param name="success">Value indicating whether the promise succeeded or not</param>
    /// <param name="array">Result array value to be returned</param>
    /// <returns>Whether function succeeded.</returns>
    public unsafe bool SetPromiseResolverInt32ArrayResult(IntPtr id, bool success, ReadOnlySpan<int> array)
    {
        bool ret;
        fixed (int* valuePtr = &array.GetPinnableReference())
        {
            ret = CSharpV8Library.CSharpV8Engine_SetPromiseResolverInt32ArrayResult(_handle, id, success ? 1 : 0, valuePtr, array.Length) == 0;
        }
        RunMessageLoop();

        return ret;
    }

    /// <summary>
    /// Sets an deferred promise resolver Uint32Array result, called when returning a promise from a function callback.
    /// </summary>
    /// <param name="id">promise token value</param>
    /// <param name="success">Value indicating whether the promise succeeded or not</param>
    /// <param name="array">Result array value to be returned</param>
    /// <returns>Whether function succeeded.</returns>
    public unsafe bool SetPromiseResolverUint32ArrayResult(IntPtr id, bool success, ReadOnlySpan<uint> array)
    {
        bool ret;
        fixed (uint* valuePtr = &array.GetPinnableReference())
        {
            ret = CSharpV8Library.CSharpV8Engine_SetPromiseResolverUint32ArrayResult(_handle, id, success ? 1 : 0, valuePtr, array.Length) == 0;
        }
        RunMessageLoop();

        return ret;
    }

    /// <summary>
    /// Sets an deferred promise resolver BigInt64Array result, called when returning a promise from a function callback.
    /// </summary>
    /// <param name="id">promise token value</param>
    /// <param name="success">Value indicating whether the promise succeeded or not</param>
    /// <param name="array">Result array value to be returned</param>
    /// <returns>Whether function succeeded.</returns>
    public unsafe bool SetPromiseResolverBigInt64ArrayResult(IntPtr id, bool success, ReadOnlySpan<long> array)
    {
        bool ret;
        fixed (long* valuePtr = &array.GetPinnableReference())
        {
            ret = CSharpV8Library.CSharpV8Engine_SetPromiseResolverBigInt64ArrayResult(_handle, id, success ? 1 : 0, valuePtr, array.Length) == 0;
        }
        RunMessageLoop();

        return ret;
    }

    /// <summary>
    /// Sets an deferred promise resolver BigUint64Array result, called when returning a promise from a function callback.
    /// </summary>
    /// <param name="id">promise token value</param>
    /// <param name="success">Value indicating whether the promise succeeded or not</param>
    /// <param name="array">Result array value to be returned</param>
    /// <returns>Whether function succeeded.</returns>
    public unsafe bool SetPromiseResolverBigUint64ArrayResult(IntPtr id, bool success, ReadOnlySpan<ulong> array)
    {
        bool ret;
        fixed (ulong* valuePtr = &array.GetPinnableReference())
        {
            ret = CSharpV8Library.CSharpV8Engine_SetPromiseResolverBigUint64ArrayResult(_handle, id, success ? 1 : 0, valuePtr, array.Length) == 0;
        }
        RunMessageLoop();

        return ret;
    }

    /// <summary>
    /// Sets an deferred promise resolver Float16Array result, called when returning a promise from a function callback.
    /// </summary>
    /// <param name="id">promise token value</param>
    /// <param name="success">Value indicating whether the promise succeeded or not</param>
    /// <param name="array">Result array value to be returned</param>
    /// <returns>Whether function succeeded.</returns>
    public unsafe bool SetPromiseResolverFloat16ArrayResult(IntPtr id, bool success, ReadOnlySpan<Half> array)
    {
        bool ret;
        // Half is two bytes per element, which matches the element size of a script Float16Array.
        fixed (Half* valuePtr = &array.GetPinnableReference())
        {
            ret = CSharpV8Library.CSharpV8Engine_SetPromiseResolverFloat16ArrayResult(_handle, id, success ? 1 : 0, valuePtr, array.Length) == 0;
        }
        RunMessageLoop();

        return ret;
    }

    /// <summary>
    /// Sets an deferred promise resolver Float32Array result, called when returning a promise from a function callback.
    /// </summary>
    /// <param name="id">promise token value</param>
    /// <param name="success">Value indicating whether the promise succeeded or not</param>
    /// <param name="array">Result array value to be returned</param>
    /// <returns>Whether function succeeded.</returns>
    public unsafe bool SetPromiseResolverFloat32ArrayResult(IntPtr id, bool success, ReadOnlySpan<float> array)
    {
        bool ret;
        fixed (float* valuePtr = &array.GetPinnableReference())
        {
            ret = CSharpV8Library.CSharpV8Engine_SetPromiseResolverFloat32ArrayResult(_handle, id, success ? 1 : 0, valuePtr, array.Length) == 0;
        }
        RunMessageLoop();

        return ret;
    }

    /// <summary>
    /// Sets an deferred promise resolver Float64Array result, called when returning a promise from a function callback.
    /// </summary>
    /// <param name="id">promise token value</param>
    /// <param name="success">Value indicating whether the promise succeeded or not</param>
    /// <param name="array">Result array value to be returned</param>
    /// <returns>Whether function succeeded.</returns>
    public unsafe bool SetPromiseResolverFloat64ArrayResult(IntPtr id, bool success, ReadOnlySpan<double> array)
    {
        bool ret;
        fixed (double* valuePtr = &array.GetPinnableReference())
        {
            ret = CSharpV8Library.CSharpV8Engine_SetPromiseResolverFloat64ArrayResult(_handle, id, success ? 1 : 0, valuePtr, array.Length) == 0;
        }
        RunMessageLoop();

        return ret;
    }

    /// <summary>
    /// Returns the current count of pending promise results.
    /// </summary>
    /// <returns>The count of active promise resolvers.</returns>
    public unsafe int GetPromiseResolverCount()
    {
        int count = 0;

        // A failed native query is reported as a count of 0, the same as having no pending
        // resolvers.
        if (CSharpV8Library.CSharpV8Engine_GetPromiseResolverCount(_handle, &count) == 0)
        {
            return count;
        }

        return 0;
    }

    /// <summary>
    /// Retrieve the promise result. 
    /// NOTE: Results are freed internally once invoked. You can only call this once per id. 
    /// </summary>
    /// <param name="id">Id of the promise</param>
    /// <param name="success">Success state of the promise</param>
    /// <param name="objectResult">Result value of the promise.</param>
    /// <returns>True when successful.</returns>
    public unsafe bool GetPromiseResult(IntPtr id, out bool success, out object? objectResult)
    {
        int successInt;
        CSharpV8TypeInfo resultType;
        CSharpV8VariantLength resultValue;

        // Get the next pending promise result
        if (CSharpV8Library.CSharpV8Engine_GetPromiseResult(_handle, id, &successInt, &resultType, &resultValue) != 0)
        {
            success = false;
            objectResult = null;
            return false;
        }

        success = successInt != 0;

        // Return value, convert to .NET types.
        objectResult = resultType.DataType switch
        {
            CSharpV8DataType.Null => null,
            CSharpV8DataType.Bool => resultValue.LongValue != 0,
            CSharpV8DataType.Number => resultValue.DoubleValue,
            CSharpV8DataType.String => CopyAndFreeString(resultValue.StringValue, (int)resultValue.Length),
            CSharpV8DataType.TypedArray => CopyAndFreeArray(resultType.SubDataType, resultValue.ArrayValue, (int)resultValue.Length),
            CSharpV8DataType.ScriptObject => CopyAndFreeString(resultValue.StringValue, (int)resultValue.Length),
            CSharpV8DataType.HostObject => resultValue.ObjectValue == (IntPtr)0 ? null : GCHandle.FromIntPtr(resultValue.ObjectValue).Target,
            _ => null,
        };
        return true;
    }

    /// <summary>
    /// Terminate the current execution.
    /// </summary>
    /// <returns>True when successful.</returns>
    public unsafe bool TerminateExecution()
    {
        // Send message to shutdown threads and wake them up to stop them
        int ret = CSharpV8Library.CSharpV8Engine_TerminateExecution(_handle);
        return ret == 0;
    }

    /// <summary>
    /// Cancel prior call to TerminateExecution.
    /// </summary>
    /// <returns>True when successful.</returns>
    public unsafe bool CancelTerminateExecution()
    {
        int ret = CSharpV8Library.CSharpV8Engine_CancelTerminateExecution(_handle);
        return ret == 0;
    }

    /// <summary>
    /// Check if execution is terminating.
    /// </summary>
    /// <returns>True when terminating.</returns>
    public unsafe bool IsExecutionTerminating()
    {
        int ret = CSharpV8Library.CSharpV8Engine_IsExecutionTerminating(_handle);
        return ret == 0;
    }

    /// <summary>
    /// Notify V8 the system is low on memory.
    /// </summary>
    /// <returns>True if successful.</returns>
    public unsafe bool LowMemoryNotification()
    {
        int ret = CSharpV8Library.CSharpV8Engine_LowMemoryNotification(_handle);
        return ret == 0;
    }

    /// <summary>
    /// Run any pending microtask.
    /// </summary>
    /// <returns>True when successful.</returns>
    public unsafe bool PerformMicrotaskCheckpoint()
    {
        int ret = CSharpV8Library.CSharpV8Engine_PerformMicrotaskCheckpoint(_handle);
        return ret == 0;
    }

    /// <summary>
    /// Consume on message from the message queue.
    /// </summary>
    /// <returns>True when a message was pumped.</returns>
    public unsafe bool PumpMessageLoop()
    {
        int ret = CSharpV8Library.CSharpV8Engine_PumpMessageLoop(_handle);
        return ret == 0;
    }

    private void RunMessageLoop()
    {
        // The loop runs microtasks and then pumps one message, and repeats until no message was
        // pumped. This settles microtasks queued by each message.
        while (true)
        {
            PerformMicrotaskCheckpoint();

            if (!PumpMessageLoop())
            {
                break;
            }
        }
    }

    public unsafe bool Has(string key)
    {
        int ret = CSharpV8Library.CSharpV8Engine_Has(_handle, key);
        return ret == 0;
    }

    /// <summary>
    /// Call global function
    /// </summary>
    /// <param name="function">Function name</param>
    /// <param name="args">Arguments as either string, int, double or bool</param>
    /// <param name="objectResult">returned result or exception.</param>
    /// <returns>True when successful.</returns>
    public unsafe bool Invoke(string function, out object? objectResult, params object?[] args)
    {
        // When args is null, the argument count is zero and empty stack buffers are used.
        int argCount = (args != null) ? args.Length : 0;
        // The argument buffers live on the stack and are sized by the argument count, so a very
        // large argument list uses a matching amount of stack.
        CSharpV8TypeInfo* argsTypes = stackalloc CSharpV8TypeInfo[argCount];
        CSharpV8VariantLength* argsValues = stackalloc CSharpV8VariantLength[argCount];

        SetupInvokeArguments(args!, argCount, argsTypes, argsValues);

        CSharpV8TypeInfo resultType;
        CSharpV8VariantLength resultValue;
        int result = CSharpV8Library.CSharpV8Engine_Invoke(_handle, function, argsTypes, argsValues, argCount, &resultType, &resultValue);
        // For a sync call, a Promise result blocks inside GetResult until the promise settles.
        var res = GetResult(resultType, ref resultValue, out var success);
        objectResult = res;

        RunMessageLoop();

        // The call succeeds only when the native call returned 0 and the result conversion,
        // including any awaited promise, also succeeded.
        return result == 0 && success;
    }

    /// <summary>
    /// Call global function
    /// </summary>
    /// <param name="function">Function name</param>
    /// <param name="args">Arguments as either string, int, double or bool</param>
    /// <returns>Task</returns>
    /// <exception cref="Exception">Exception on failure. Inspect Task.Exception.InnerException.</exception>
    public unsafe Task<object?> InvokeAsync(string function, params object?[] args)
    {
        // RunContinuationsAsynchronously keeps awaiting code from running inline. Otherwise it
        // could run on the stack of a native promise callback or inside the message loop.
        var tcs = new TaskCompletionSource<object?>(TaskCreationOptions.RunContinuationsAsynchronously);
        var task = tcs.Task;

        int argCount = (args != null) ? args.Length : 0;
        CSharpV8TypeInfo* argsTypes = stackalloc CSharpV8TypeInfo[argCount];
        CSharpV8VariantLength* argsValues = stackalloc CSharpV8VariantLength[argCount];
        SetupInvokeArguments(args!, argCount, argsTypes, argsValues);

        CSharpV8TypeInfo resultType;
        CSharpV8VariantLength resultValue;
        int result = CSharpV8Library.CSharpV8Engine_Invoke(_handle, function, argsTypes, argsValues, argCount, &resultType, &resultValue);
        if (result == 0)
        {
            // When the result is an unresolved promise, the TaskCompletionSource is stored and
            // completed later by PromiseCallback.
            GetResultAsync(tcs, resultType, ref resultValue);
        }
        else
        {
            // The error text comes from GetLastError, which reads the native error state. It must
            // be read before any further engine call replaces it.
            tcs.SetException(CreateException(GetLastError()));
        }

        RunMessageLoop();
        return task;
    }

    /// <summary>
    /// Run script.
    /// </summary>
    /// <param name="code">Script</param>
    /// <param name="objectResult">returned result or exception.</param>
    /// <returns>True when successful.</returns>
    public unsafe bool Run(string code, out object? objectResult)
    {
        CSharpV8TypeInfo resultType;
        CSharpV8VariantLength resultValue;
        int result = CSharpV8Library.CSharpV8Engine_Run(_handle, code, &resultType, &resultValue);
        // GetResult runs before the message loop. A Promise result is waited on there, while it is
        // still reachable by its id.
        object? res = GetResult(resultType, ref resultValue, out var success);
        objectResult = res;

        RunMessageLoop();

        return result == 0 && success;
    }

    /// <summary>
    /// Run script.
    /// </summary>
    /// <param name="code">Script</param>
    /// <returns>Task</returns>
    /// <exception cref="Exception">Exception on failure. Inspect Task.Exception.InnerException.</exception>
    public unsafe Task<object?> RunAsync(string code)
    {
        var tcs = new TaskCompletionSource<object?>(TaskCreationOptions.RunContinuationsAsynchronously);
        var task = tcs.Task;

        CSharpV8TypeInfo resultType;
        CSharpV8VariantLength resultValue;
        if (CSharpV8Library.CSharpV8Engine_Run(_handle, code, &resultType, &resultValue) == 0)
        {
            GetResultAsync(tcs, resultType, ref resultValue);
        }
        else
        {
            tcs.SetException(CreateException(GetLastError()));
        }

        RunMessageLoop();

        return task;
    }

    /// <summary>
    /// Run script file.
    /// </summary>
    /// <param name="code">Script contents</param>
    /// <param name="name">Name of script to be used for debugging reference and module name</param>
    /// <param name="enableModules">If document is anESM module, enabling modules parses the code as module</param>
    /// <param name="objectResult">returned result or exception.</param>
    /// <returns>True when successful.</returns>
    public unsafe bool RunDocument(string code, string name, bool enableModules, out object? objectResult)
    {
        CSharpV8TypeInfo resultType;
        CSharpV8VariantLength resultValue;
        int result = CSharpV8Library.CSharpV8Engine_RunDocument(_handle, code, name, enableModules ? 1 : 0, &resultType, &resultValue);
        object? res = GetResult(resultType, ref resultValue, out var success);
        objectResult = res;

        RunMessageLoop();

        return result == 0 && success;
    }

    /// <summary>
    /// Run script file.
    /// </summary>
    /// <param name="code">Script contents</param>
    /// <param name="name">Name of script to be used for debugging reference and module name</param>
    /// <param name="enableModules">If document is an ESM module, enabling modules parses the code as module</param>
    /// <returns>Task</returns>
    /// <exception cref="Exception">Exception on failure. Inspect Task.Exception.InnerException.</exception>
    public unsafe Task<object?> RunDocumentAsync(string code, string name, bool enableModules)
    {
        var tcs = new TaskCompletionSource<object?>(TaskCreationOptions.RunContinuationsAsynchronously);
        var task = tcs.Task;

        CSharpV8TypeInfo resultType;
        CSharpV8VariantLength resultValue;
        if (CSharpV8Library.CSharpV8Engine_RunDocument(_handle, code, name, enableModules ? 1 : 0, &resultType, &resultValue) == 0)
        {
            GetResultAsync(tcs, resultType, ref resultValue);
        }
        else
        {
            tcs.SetException(CreateException(GetLastError()));
        }

        RunMessageLoop();

        return task;
    }

    /// <summary>
    /// Set a callback to create an exception with a given string. 
    /// </summary>
    /// <param name="func">Callback to be fired. Takes a string error and returns an exception. Return new InvalidOperationException if unclear.</param>
    public void SetCreateExceptionCallback(Func<string, Exception> func)
    {
        _createExceptionCallback = func;
    }

    /// <summary>
    /// Set a callback to be called when a Promise from a script is rejected and
    /// no rejection handler is added.
    /// </summary>
    /// <param name="func">Callback to be fired. Takes a string error.</param>
    public void SetPromiseRejectedCallback(Action<string?> func)
    {
        _promiseRejectedCallback = func;
    }

    /// <summary>
    /// Sets a callback handler to resolve ESM imports in the form of `import thing from "name"`.
    ///
    /// This is useful to return a ESM object from a loaded file, when `import {name} from "thing"`
    /// support is not desired.
    ///
    /// The callback is expected to return a tuple of (name, contents) where `name` is the fully resolved
    /// filename or absolute location, and `contents` should be the script contents as a string.
    /// 
    /// </summary>
    /// <param name="func">Callback with specifier, referrer, returns a tuple (string, string) of a fully-qualified specifier and contents.</param>
    public unsafe void SetImportResolverCallback(Func<string?, string?, (string, string)> func)
    {
        // Names passed in from native code are UTF-8 and may be null. Null becomes "" before the
        // user callback sees it.
        var del = new CSharpV8Library.CSharpV8ImportResolverCallback((specifier, referrer, resolvedModule) =>
        {
            try
            {
                var spec = Marshal.PtrToStringUTF8((IntPtr)specifier) ?? "";
                var refer = Marshal.PtrToStringUTF8((IntPtr)referrer) ?? "";

                var (name, content) = func.Invoke(spec, refer);
                if (resolvedModule != null)
                {
                    // Both strings are allocated in CoTaskMem and handed to native code, which
                    // then owns them.
                    resolvedModule->Name = (byte*)Marshal.StringToCoTaskMemUTF8(name);
                    resolvedModule->Content = (byte*)Marshal.StringToCoTaskMemUTF8(content);
                }
            }
            catch (Exception e)
            {
                // On any exception both fields are set to null, which tells native code that
                // resolution failed. The error is only logged, because an exception must not cross
                // the native boundary.
                if (resolvedModule != null)
                {
                    resolvedModule->Name = null;
                    resolvedModule->Content = null;
                }
                Console.WriteLine($"error unhandled exception in import resolver callback: {e}");
            }
        });

        var handle = GCHandle.Alloc(del);
        _callbacks.Add(handle);
        CSharpV8Library.CSharpV8Engine_SetImportResolverCallback(_handle, del);
    }

    private unsafe void SetWeakCallback(Action<IntPtr> func)
    {
        var del = new CSharpV8Library.CSharpV8WeakCallback(handle =>
        {
            try
            {
                // Exceptions are caught and logged here because this delegate is called from
                // native code. The same rule applies to the other native callbacks below.
                func.Invoke(handle);
            }
            catch (Exception e)
            {
                Console.WriteLine($"error unhandled exception in weak callback: {e}");
            }
        });

        var handle = GCHandle.Alloc(del);
        _callbacks.Add(handle);
        CSharpV8Library.CSharpV8Engine_SetWeakCallback(_handle, del);
    }

    private unsafe void SetPromiseCallback(Action<IntPtr> func)
    {
        var del = new CSharpV8Library.CSharpV8PromiseCallback(promiseId =>
        {
            try
            {
                func.Invoke(promiseId);
            }
            catch (Exception e)
            {
                Console.WriteLine($"error unhandled exception in promise callback: {e}");
            }
        });

        var handle = GCHandle.Alloc(del);
        _callbacks.Add(handle);
        CSharpV8Library.CSharpV8Engine_SetPromiseCallback(_handle, del);
    }

    private unsafe void SetPromiseRejectCallbackNative(Action<IntPtr> func)
    {
        var del = new CSharpV8Library.CSharpV8PromiseRejectCallback(message =>
        {
            try
            {
                func.Invoke(message);
            }
            catch (Exception e)
            {
                Console.WriteLine($"error unhandled exception in promise reject callback: {e}");
            }
        });

        var handle = GCHandle.Alloc(del);
        _callbacks.Add(handle);
        CSharpV8Library.CSharpV8Engine_SetPromiseRejectCallback(_handle, del);
    }

    private Exception CreateException(string message)
    {
        // Without a custom factory, errors surface as InvalidOperationException.
        if (_createExceptionCallback == null)
        {
            return new InvalidOperationException(message);
        }

        return _createExceptionCallback.Invoke(message);
    }

    private void PromiseCallback(IntPtr promiseId)
    {
        // Remove means each promise id completes its task at most once. It also means an id that
        // was never registered through an async call is ignored.
        if (_tasks.Remove(promiseId, out var tcs))
        {
            // A rejected promise, or a result that cannot be read, becomes an exception built from
            // the native last error.
            if (GetPromiseResult(promiseId, out var success, out var result) && success)
            {
                tcs.SetResult(result);
            }
            else
            {
                tcs.SetException(CreateException(GetLastError()));
            }
        }
    }

    private void PromiseRejectCallbackNative(IntPtr message)
    {
        try
        {
            // The native message may be null, and the callback receives it as null.
            var messageStr = Marshal.PtrToStringUTF8(message);
            _promiseRejectedCallback?.Invoke(messageStr);
        }
        catch (Exception e)
        {
            Console.WriteLine($"uncaught exception in promise reject callback: {e}");
        }
    }

    private unsafe object? GetResult(CSharpV8TypeInfo resultType, ref CSharpV8VariantLength resultValue, out bool success)
    {
        object? objectResult;

        // Wait for pending promise result
        if (resultType.DataType == CSharpV8DataType.Promise)
        {
            // For a Promise result, the promise id travels in LongValue.
            var promiseId = (IntPtr)resultValue.LongValue;
            WaitForPromise(promiseId, out success, out var result);
            // After the main promise settles, the loop keeps running until every tracked async
            // task and native resolver is done, so sync calls leave no work pending.
            WaitForPendingPromises();
            return result;
        }

        // Return value, convert to .NET types.
        objectResult = resultType.DataType switch
        {
            CSharpV8DataType.Null => null,
            CSharpV8DataType.Bool => resultValue.LongValue != 0,
            CSharpV8DataType.Number => resultValue.DoubleValue,
            CSharpV8DataType.String => CopyAndFreeString(resultValue.StringValue, (int)resultValue.Length),
            CSharpV8DataType.TypedArray => CopyAndFreeArray(resultType.SubDataType, resultValue.ArrayValue, (int)resultValue.Length),
            CSharpV8DataType.ScriptObject => CopyAndFreeString(resultValue.StringValue, (int)resultValue.Length),
            CSharpV8DataType.HostObject => resultValue.ObjectValue == (IntPtr)0 ? null : GCHandle.FromIntPtr(resultValue.ObjectValue).Target,
            _ => null,
        };
        // Even a plain value waits for pending promises, because the script may have started async
        // work that has not finished.
        WaitForPendingPromises();
        success = true;
        return objectResult;
    }

    /// <summary>
    /// Wait for promise result. Use only when executing sync CSharpV8Engine_Invoke or CSharpV8Engine_Run.
    /// </summary>
    /// <param name="promiseId">identifier for promise object</param>
    /// <param name="success">Success state to be filled</param>
    /// <param name="promiseResult">Result value to be filled</param>
    /// <exception cref="Exception">An exception from the failed promise.</exception>
    private void WaitForPromise(IntPtr promiseId, out bool success, out object? promiseResult)
    {
        // 24 is the timeout in milliseconds for each idle wait between polls. It bounds how long a
        // settled promise can go unnoticed.
        int waitDelay = 24;
        // The result is checked again after each step: microtasks, message pumping, and the second
        // microtask pass. The loop returns as soon as the promise settles, without sleeping.
        while (!GetPromiseResult(promiseId, out success, out promiseResult))
        {
            PerformMicrotaskCheckpoint();
            if (GetPromiseResult(promiseId, out success, out promiseResult))
            {
                return;
            }

            while (PumpMessageLoop())
            {
                PerformMicrotaskCheckpoint();
            }

            if (GetPromiseResult(promiseId, out success, out promiseResult))
            {
                break;
            }

            // The set of pending tasks is copied once per round, so a task added during the wait
            // is only picked up in the next round.
            var ids = _tasks.Select(x => x.Value.Task).ToArray();
            PerformMicrotaskCheckpoint();

            if (GetPromiseResult(promiseId, out success, out promiseResult))
            {
                break;
            }

            // When tasks are pending, the thread waits for any of them to finish, up to the delay.
            // With no tasks, it first yields and sleeps only if no other thread was ready to run.
            if (ids.Length > 0)
            {
                Task.WaitAny(ids, waitDelay);
            }
            else
            {
                if (!Thread.Yield())
                {
                    Thread.Sleep(waitDelay);
                }
            }
        }
    }

    private void WaitForPendingPromises()
    {
        int waitDelay = 24;
        // The loop ends only when both sources of pending work are empty: host tasks waiting on
        // script promises, and native resolvers waiting on host results.
        while (!_tasks.IsEmpty || GetPromiseResolverCount() > 0)
        {
            PerformMicrotaskCheckpoint();
            if (_tasks.IsEmpty && GetPromiseResolverCount() == 0)
            {
                return;
            }

            while (PumpMessageLoop())
            {
                PerformMicrotaskCheckpoint();
            }

            if (_tasks.IsEmpty && GetPromiseResolverCount() == 0)
            {
                break;
            }

            var ids = _tasks.Select(x => x.Value.Task).ToArray();

            if (ids.Length > 0)
            {
                Task.WaitAny(ids, waitDelay);
            }
            else
            {
                if (!Thread.Yield())
                {
                    Thread.Sleep(waitDelay);
                }
            }
        }
    }

    private unsafe void GetResultAsync(TaskCompletionSource<object?> taskCompletionSource, CSharpV8TypeInfo resultType, ref CSharpV8VariantLength resultValue)
    {
        object? result = null;

        // Wait for pending promise result
        if (resultType.DataType == CSharpV8DataType.Promise)
        {
            var promiseId = (IntPtr)resultValue.LongValue;
            // A promise that has already settled completes the task immediately. Otherwise the
            // task is left for PromiseCallback.
            if (GetPromiseResult(promiseId, out var success, out var promiseResult))
            {
                if (success)
                {
                    taskCompletionSource.SetResult(promiseResult);
                }
                else
                {
                    taskCompletionSource.SetException(CreateException(GetLastError()));
                }
            }
            else
            {
                // The indexer overwrites any task already stored under the same promise id.
                _tasks[promiseId] = taskCompletionSource;
            }

            return;
        }

        // Return value, convert to .NET type
        result = resultType.DataType switch
        {
            CSharpV8DataType.Null => null,
            CSharpV8DataType.Bool => resultValue.LongValue != 0,
            CSharpV8DataType.Number => resultValue.DoubleValue,
            CSharpV8DataType.String => CopyAndFreeString(resultValue.StringValue, (int)resultValue.Length),
            CSharpV8DataType.TypedArray => CopyAndFreeArray(resultType.SubDataType, resultValue.ArrayValue, (int)resultValue.Length),
            CSharpV8DataType.ScriptObject => CopyAndFreeString(resultValue.StringValue, (int)resultValue.Length),
            CSharpV8DataType.HostObject => resultValue.ObjectValue == (IntPtr)0 ? null : GCHandle.FromIntPtr(resultValue.ObjectValue).Target,
            _ => null,
        };
        taskCompletionSource.SetResult(result);
    }

    #region internal to Core
    /// <summary>
    /// The result is an unmanaged copy that the caller must release with FreeHGlobal. The size is
    /// in bytes; for example, 10 ints give 4 × 10 = 40 bytes.
    /// </summary>
    private static unsafe void* AllocAndCopyArray<T>(T[] array) where T : unmanaged
    {
        // The byte count is computed as an int, so it overflows for arrays larger than about 2 GB
        // of data.
        int size = sizeof(T) * array.Length;
        void* ret = (void*)Marshal.AllocHGlobal(size);
        fixed (void* valuePtr = array)
        {
            Buffer.MemoryCopy(valuePtr, ret, size, size);
        }

        return ret;
    }

    private static unsafe void* AllocAndCopyArray<T>(Memory<T> array) where T : unmanaged
    {
        int size = sizeof(T) * array.Length;
        void* ret = (void*)Marshal.AllocHGlobal(size);
        fixed (T* valuePtr = &array.Span.GetPinnableReference())
        {
            Buffer.MemoryCopy(valuePtr, ret, size, size);
        }

        return ret;
    }

    private static unsafe void* AllocAndCopyArray<T>(ReadOnlyMemory<T> array) where T : unmanaged
    {
        int size = sizeof(T) * array.Length;
        void* ret = (void*)Marshal.AllocHGlobal(size);
        fixed (T* valuePtr = &array.Span.GetPinnableReference())
        {
            Buffer.MemoryCopy(valuePtr, ret, size, size);
        }

        return ret;
    }

    private static unsafe void* AllocAndCopyArray<T>(List<T> list) where T : unmanaged
    {
        // The span covers exactly Count elements of the list's backing array. The list must not
        // change while the copy runs.
        Span<T> span = CollectionsMarshal.AsSpan(list);
        int size = sizeof(T) * list.Count;
        void* ret = (void*)Marshal.AllocHGlobal(size);
        fixed (T* valuePtr = &span.GetPinnableReference())
        {
            Buffer.MemoryCopy(valuePtr, ret, size, size);
        }

        return ret;
    }

    private static unsafe string? CopyAndFreeString(char* stringValue, int length)
    {
        // A null pointer gives "" when the length is 0 and null otherwise. This lets native code
        // report an empty string without allocating.
        if (stringValue == (char*)0)
        {
            return length == 0 ? "" : null;
        }

        char* stringPtr = (char*)stringValue;
        // The length is in UTF-16 characters, not bytes. The native buffer must have been
        // allocated with CoTaskMem, because it is freed with FreeCoTaskMem.
        string? ret = Marshal.PtrToStringUni((IntPtr)stringPtr, length);
        Marshal.FreeCoTaskMem((IntPtr)stringPtr);

        return ret;
    }

    private static unsafe object? CopyAndFreeArray(CSharpV8SubDataType subDataType, void* arrayValue, int length)
    {
        object? ret = null;
        switch (subDataType)
        {
            case CSharpV8SubDataType.Int8Array:
                {
                    // The length is an element count, not a byte count. Each case builds its span
                    // with the element type of that array kind.
                    var value = new Span<sbyte>(arrayValue, length);
                    ret = value.ToArray();
                    break;
                }
            case CSharpV8SubDataType.Uint8Array:
            // Clamped arrays share the byte representation of Uint8Array, so both come back as
            // byte[].
            case CSharpV8SubDataType.Uint8ClampedArray:
                {
                    var value = new Span<byte>(arrayValue, length);
                    ret = value.ToArray();
                    break;
                }
            case CSharpV8SubDataType.Int16Array:
                {
                    var value = new Span<short>(arrayValue, length);
                    ret = value.ToArray();
                    break;
                }
            case CSharpV8SubDataType.Uint16Array:
                {
                    var value = new Span<ushort>(arrayValue, length);
                    ret = value.ToArray();
                    break;
                }
            case CSharpV8SubDataType.Int32Array:
                {
                    var value = new Span<int>(arrayValue, length);
                    ret = value.ToArray();
                    break;
                }
            case CSharpV8SubDataType.Uint32Array:
                {
                    var value = new Span<uint>(arrayValue, length);
                    ret = value.ToArray();
                    break;
                }
            case CSharpV8SubDataType.BigInt64Array:
                {
                    var value = new Span<long>(arrayValue, length);
                    ret = value.ToArray();
                    break;
                }
            case CSharpV8SubDataType.BigUint64Array:
                {
                    var value = new Span<ulong>(arrayValue, length);
                    ret = value.ToArray();
                    break;
                }
            case CSharpV8SubDataType.Float16Array:
                {
                    var value = new Span<Half>(arrayValue, length);
                    ret = value.ToArray();
                    break;
                }
            case CSharpV8SubDataType.Float32Array:
                {
                    var value = new Span<float>(arrayValue, length);
                    ret = value.ToArray();
                    break;
                }
            case CSharpV8SubDataType.Float64Array:
                {
                    var value = new Span<double>(arrayValue, length);
                    ret = value.ToArray();
                    break;
                }
        }

        // The native buffer is freed for every subtype, including unknown ones. Those return null
        // but still give back their memory.
        Marshal.FreeCoTaskMem((IntPtr)arrayValue);
        return ret;
    }
    #endregion
}
