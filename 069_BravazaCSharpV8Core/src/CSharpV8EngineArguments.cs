using System.Runtime.InteropServices;

namespace Bravaza.CSharpV8.Core;

public sealed partial class CSharpV8Engine
{
    // Strings handed to the native side stay pinned until the next call on the same thread sets up
    // its arguments; the native side copies them during the call.
    [ThreadStatic]
    private static List<GCHandle>? _pinnedArguments;

    /// <summary>
    /// Fills the parallel type and value buffers for CSharpV8Engine_Invoke: null, booleans, numbers
    /// and strings by value; any other object as a host object (a GCHandle that the engine owns, as
    /// for host object results).
    /// </summary>
    private static unsafe void SetupInvokeArguments(object?[] args, int argCount, CSharpV8TypeInfo* argsTypes, CSharpV8VariantLength* argsValues)
    {
        var pinned = _pinnedArguments ??= [];
        foreach (var handle in pinned)
        {
            handle.Free();
        }
        pinned.Clear();

        for (int i = 0; i < argCount; i++)
        {
            var arg = args[i];
            argsTypes[i] = default;
            argsValues[i] = default;
            switch (arg)
            {
                case null:
                    argsTypes[i].DataType = CSharpV8DataType.Null;
                    break;
                case bool b:
                    argsTypes[i].DataType = CSharpV8DataType.Bool;
                    argsValues[i].LongValue = b ? 1 : 0;
                    break;
                case string s:
                    var handle = GCHandle.Alloc(s, GCHandleType.Pinned);
                    pinned.Add(handle);
                    argsTypes[i].DataType = CSharpV8DataType.String;
                    argsValues[i].StringValue = (char*)handle.AddrOfPinnedObject();
                    argsValues[i].Length = s.Length;
                    break;
                case sbyte or byte or short or ushort or int or uint or long or ulong or float or double or decimal:
                    argsTypes[i].DataType = CSharpV8DataType.Number;
                    argsValues[i].DoubleValue = Convert.ToDouble(arg, System.Globalization.CultureInfo.InvariantCulture);
                    break;
                default:
                    argsTypes[i].DataType = CSharpV8DataType.HostObject;
                    argsValues[i].ObjectValue = GCHandle.ToIntPtr(GCHandle.Alloc(arg is CSharpV8ByReference byReference ? byReference.Obj : arg));
                    break;
            }
        }
    }
}
