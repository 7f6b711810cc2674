using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Bravaza.CSharpV8.Core
{
    #nullable enable
    internal static partial class CSharpV8Library
    {
        // Readers of the call info that the native side fills before calling back: simple
        // arguments sit in the struct itself (a 64-bit value and a type code per argument), so they
        // are read in place; strings and script objects are copied out by the native library.

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static unsafe CSharpV8TypeInfo CSharpV8CallInfo_GetArgumentType(CSharpV8CallInfoInternal* info, int index)
        {
            if (index < 0 || index >= info->Length || index >= CSharpV8CallInfoInternal.MaxArgs)
            {
                return default;
            }
            int type = info->ArgumentTypes[index];
            return Unsafe.As<int, CSharpV8TypeInfo>(ref type);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static unsafe int CSharpV8CallInfo_GetBooleanArgument(CSharpV8CallInfoInternal* info, int index)
        {
            return CSharpV8CallInfo_GetArgumentType(info, index).DataType switch
            {
                CSharpV8DataType.Bool => info->ArgumentValues[index] != 0 ? 1 : 0,
                CSharpV8DataType.Number => BitConverter.Int64BitsToDouble(info->ArgumentValues[index]) != 0 ? 1 : 0,
                _ => 0
            };
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static unsafe double CSharpV8CallInfo_GetNumberArgument(CSharpV8CallInfoInternal* info, int index)
        {
            return CSharpV8CallInfo_GetArgumentType(info, index).DataType switch
            {
                CSharpV8DataType.Number => BitConverter.Int64BitsToDouble(info->ArgumentValues[index]),
                CSharpV8DataType.Bool => info->ArgumentValues[index] != 0 ? 1 : 0,
                _ => double.NaN
            };
        }

        /// <summary>
        /// The value is a GCHandle that the host allocated when it handed the object out.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static unsafe object? CSharpV8CallInfo_GetHostObjectArgument(CSharpV8CallInfoInternal* info, int index)
        {
            if (CSharpV8CallInfo_GetArgumentType(info, index).DataType != CSharpV8DataType.HostObject || info->ArgumentValues[index] == 0)
            {
                return null;
            }
            return GCHandle.FromIntPtr((nint)info->ArgumentValues[index]).Target;
        }

        /// <summary>
        /// Length in UTF-16 chars, 0 for an empty string, negative when the argument is no string.
        /// </summary>
        [LibraryImport(_nativeLibraryName, EntryPoint = "CSharpV8CallInfo_GetStringArgumentLength", SetLastError = false)]
        [UnmanagedCallConv(CallConvs = new[] { typeof(CallConvCdecl) })]
        public static unsafe partial int CSharpV8CallInfo_GetStringArgumentLength(CSharpV8CallInfoInternal* info, int index);

        /// <summary>
        /// Length in UTF-16 chars of the argument's JSON text, negative when it is no script object.
        /// </summary>
        [LibraryImport(_nativeLibraryName, EntryPoint = "CSharpV8CallInfo_GetScriptObjectArgumentLength", SetLastError = false)]
        [UnmanagedCallConv(CallConvs = new[] { typeof(CallConvCdecl) })]
        public static unsafe partial int CSharpV8CallInfo_GetScriptObjectArgumentLength(CSharpV8CallInfoInternal* info, int index);
    }
}
