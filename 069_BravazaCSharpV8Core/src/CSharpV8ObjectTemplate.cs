/*
 * Lets managed code add named functions to a native object template, either as a raw unmanaged
 * function pointer or as a managed delegate wrapped in a native-callable callback. Both overloads
 * pass the template handle to the native add call and report success when it returns 0.
 */
using System.Runtime.InteropServices;

using static Bravaza.CSharpV8.Core.CSharpV8Library;

namespace Bravaza.CSharpV8.Core;

public sealed class CSharpV8ObjectTemplate
{
    public Action<string, long, object?, object?[]>? OnTraceMethodCall { get; set; }
    internal readonly CSharpV8Runtime Runtime;
    internal unsafe CSharpV8ObjectTemplateInternal* Handle;

    internal unsafe CSharpV8ObjectTemplate(
        CSharpV8Runtime runtime,
        CSharpV8ObjectTemplateInternal* handle)
    {
        Runtime = runtime;
        Handle = handle;
    }

    /// <summary>
    /// The raw pointer goes to native code unchanged, so nothing managed has to be kept alive for
    /// it.
    /// </summary>
    public unsafe bool AddFunction(string name, delegate*unmanaged[Cdecl]<CSharpV8CallInfoInternal*, IntPtr, void> callback)
    {
        var r = CSharpV8ObjectTemplate_AddFunction(Handle, name, callback) == 0;
        // Keeps this object reachable until the native call has returned, while Handle is still in
        // use.
        GC.KeepAlive(this);
        return r;
    }

    public unsafe bool AddFunction(string name, Action<CSharpV8CallInfo, object?> func)
    {
        var callback = new CSharpV8FunctionCallback((CSharpV8CallInfoInternal* info, IntPtr data) =>
        {
            var vInfo = new CSharpV8CallInfo(info);
            // A zero data pointer reaches func as null state. Any other value must be an IntPtr
            // made from a GCHandle, because FromIntPtr turns it back into the target object.
            if (data == IntPtr.Zero)
            {
                try
                {
                    func(vInfo, null);
                }
                catch (Exception exc)
                {
                    // Exceptions are turned into a script error through the call info, so they
                    // don't cross into native code.
                    vInfo.ThrowErrorResult(exc.ToString());
                }
            }
            else
            {
                object vData = GCHandle.FromIntPtr(data).Target!;
                try
                {
                    func(vInfo, vData);
                }
                catch (Exception exc)
                {
                    vInfo.ThrowErrorResult(exc.ToString());
                }
            }
        });
        // The handle keeps the delegate reachable while native code may call it. The runtime frees
        // it only when it is disposed.
        GCHandle callbackHandle = GCHandle.Alloc(callback);
        Runtime.AddCallbackHandle(callbackHandle);
        var r = CSharpV8ObjectTemplate_AddFunction(Handle, name, callback) == 0;
        GC.KeepAlive(this);
        return r;
    }
}
