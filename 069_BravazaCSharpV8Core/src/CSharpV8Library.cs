/*
 * Declares the cdecl delegate shapes that native code calls back through, the library name shared
 * with the resolver, and most of the P/Invoke stubs. These cover runtime lifetime, reading
 * arguments and setting results on a call-info pointer, completing promises by id, engine control,
 * and error retrieval. The call-info functions take the same CSharpV8CallInfoInternal* that a
 * CSharpV8FunctionCallback receives. The SetPromiseResolver* calls take an engine plus an nint id.
 * Strings cross mostly as a char* with a separate int length, and typed arrays as a typed pointer
 * plus a length, so no marshaller copies or converts them. Text from the runtime and engine comes
 * back as a raw byte* that callers decode themselves.
 */
#pragma warning disable CS8981 // The type name only contains lower-cased ascii characters. Such names may become reserved for the language.
using Bravaza.CSharpV8.Core;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using CSharpV8CallInfoInternal = Bravaza.CSharpV8.Core.CSharpV8CallInfoInternal;
using CSharpV8EngineInternal = Bravaza.CSharpV8.Core.CSharpV8EngineInternal;
using CSharpV8ObjectTemplateInternal = Bravaza.CSharpV8.Core.CSharpV8ObjectTemplateInternal;
using CSharpV8RuntimeInternal = Bravaza.CSharpV8.Core.CSharpV8RuntimeInternal;
using static Bravaza.CSharpV8.Core.CSharpV8Library;

namespace Bravaza.CSharpV8.Core
{
    #nullable enable
    internal static partial class CSharpV8Library
    {
        /// <summary>
        /// Receives the call-info pointer and an nint data value from native code.
        /// UnmanagedFunctionPointer fixes the convention at cdecl, which must match the native
        /// caller, and an instance passed through FunctionPtr marshalling must be kept reachable by
        /// its owner.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public unsafe delegate void CSharpV8FunctionCallback(CSharpV8CallInfoInternal* info, nint data);

        /// <summary>
        /// specifier and referrer arrive as raw byte pointers with no string marshalling, so the
        /// callback has to decode them itself. resolvedModule is a pointer to a
        /// CSharpV8ResolvedModule struct.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public unsafe delegate void CSharpV8ImportResolverCallback(byte* specifier, byte* referrer, CSharpV8ResolvedModule* resolvedModule);

        /// <summary>
        /// data is a raw address accompanied by two int counts. Nothing is copied into managed
        /// memory before the callback runs.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate void CSharpV8InspectorCallback(nint data, int length, int size);

        /// <summary>
        /// Takes no arguments and returns nothing.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate void CSharpV8MicrotaskCheckpointCallback();

        /// <summary>
        /// The id arrives as nint, the same type as the id taken by the
        /// CSharpV8Engine_SetPromiseResolver* calls and CSharpV8Engine_GetPromiseResult.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate void CSharpV8PromiseCallback(nint promiseId);

        /// <summary>
        /// message is a raw nint address, not a marshalled string.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate void CSharpV8PromiseRejectCallback(nint message);

        /// <summary>
        /// The handle arrives as an opaque nint.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate void CSharpV8WeakCallback(nint handle);

        /// <summary>
        /// Must equal the name ImportResolver compares against. The resolver maps it to the per-OS
        /// file, so no stub names a file directly.
        /// </summary>
        private const string _nativeLibraryName = "CSharpV8Native";

        /// <summary>
        /// Acts on a single runtime pointer and returns an int.
        /// </summary>
        [LibraryImport(_nativeLibraryName, EntryPoint = "CSharpV8Runtime_ClearCachedData", SetLastError = false)]
        [UnmanagedCallConv(CallConvs = new[] { typeof(CallConvCdecl) })]
        public static unsafe partial int CSharpV8Runtime_ClearCachedData(CSharpV8RuntimeInternal* runtime);
        /// <summary>
        /// Takes no arguments, unlike the other runtime calls, which each need a
        /// CSharpV8RuntimeInternal*.
        /// </summary>
        [LibraryImport(_nativeLibraryName, EntryPoint = "CSharpV8Runtime_Shutdown", SetLastError = false)]
        [UnmanagedCallConv(CallConvs = new[] { typeof(CallConvCdecl) })]
        public static partial int CSharpV8Runtime_Shutdown();
        /// <summary>
        /// The byte* return passes through unconverted: the generated stub neither decodes nor
        /// frees it.
        /// </summary>
        [LibraryImport(_nativeLibraryName, EntryPoint = "CSharpV8Runtime_GetV8Version", SetLastError = false)]
        [UnmanagedCallConv(CallConvs = new[] { typeof(CallConvCdecl) })]
        public static unsafe partial byte* CSharpV8Runtime_GetV8Version();
        [LibraryImport(_nativeLibraryName, EntryPoint = "CSharpV8Runtime_ResetDebugSession", SetLastError = false)]
        [UnmanagedCallConv(CallConvs = new[] { typeof(CallConvCdecl) })]
        public static unsafe partial int CSharpV8Runtime_ResetDebugSession(CSharpV8RuntimeInternal* runtime);
        /// <summary>
        /// Takes the runtime pointer; the engine has a separate Delete that takes an engine
        /// pointer.
        /// </summary>
        [LibraryImport(_nativeLibraryName, EntryPoint = "CSharpV8Runtime_Delete", SetLastError = false)]
        [UnmanagedCallConv(CallConvs = new[] { typeof(CallConvCdecl) })]
        public static unsafe partial int CSharpV8Runtime_Delete(CSharpV8RuntimeInternal* runtime);
        /// <summary>
        /// The caller supplies a char buffer and an int length. Because the call is marked
        /// SuppressGCTransition, it must stay short and must not re-enter managed code.
        /// </summary>
        [LibraryImport(_nativeLibraryName, EntryPoint = "CSharpV8CallInfo_GetStringArgument", SetLastError = false)]
        [UnmanagedCallConv(CallConvs = new[] { typeof(CallConvCdecl) })]
        [SuppressGCTransition]
        public static unsafe partial int CSharpV8CallInfo_GetStringArgument(CSharpV8CallInfoInternal* info, int index, char* stringValue, int length);
        /// <summary>
        /// Same shape as the string-argument read: a char buffer and a length.
        /// </summary>
        [LibraryImport(_nativeLibraryName, EntryPoint = "CSharpV8CallInfo_GetScriptObjectArgument", SetLastError = false)]
        [UnmanagedCallConv(CallConvs = new[] { typeof(CallConvCdecl) })]
        [SuppressGCTransition]
        public static unsafe partial int CSharpV8CallInfo_GetScriptObjectArgument(CSharpV8CallInfoInternal* info, int index, char* stringValue, int length);
        /// <summary>
        /// The native side writes an element pointer and a count through the two pointer
        /// parameters. Pointer types are blittable, so the stub copies nothing and the caller reads
        /// the elements in place. Int8Array elements map to sbyte.
        /// </summary>
        [LibraryImport(_nativeLibraryName, EntryPoint = "CSharpV8CallInfo_GetInt8ArrayArgument", SetLastError = false)]
        [UnmanagedCallConv(CallConvs = new[] { typeof(CallConvCdecl) })]
        [SuppressGCTransition]
        public static unsafe partial int CSharpV8CallInfo_GetInt8ArrayArgument(CSharpV8CallInfoInternal* handle, int index, sbyte** array, int* arrayLength);
        /// <summary>
        /// Uint8Array elements map to byte.
        /// </summary>
        [LibraryImport(_nativeLibraryName, EntryPoint = "CSharpV8CallInfo_GetUint8ArrayArgument", SetLastError = false)]
        [UnmanagedCallConv(CallConvs = new[] { typeof(CallConvCdecl) })]
        [SuppressGCTransition]
        public static unsafe partial int CSharpV8CallInfo_GetUint8ArrayArgument(CSharpV8CallInfoInternal* handle, int index, byte** array, int* arrayLength);
        /// <summary>
        /// Shares byte elements with Uint8Array, since clamping affects only how JavaScript stores
        /// values, not how they are read.
        /// </summary>
        [LibraryImport(_nativeLibraryName, EntryPoint = "CSharpV8CallInfo_GetUint8ClampedArrayArgument", SetLastError = false)]
        [UnmanagedCallConv(CallConvs = new[] { typeof(CallConvCdecl) })]
        [SuppressGCTransition]
        public static unsafe partial int CSharpV8CallInfo_GetUint8ClampedArrayArgument(CSharpV8CallInfoInternal* handle, int index, byte** array, int* arrayLength);
        /// <summary>
        /// Int16Array elements map to short, two bytes each.
        /// </summary>
        [LibraryImport(_nativeLibraryName, EntryPoint = "CSharpV8CallInfo_GetInt16ArrayArgument", SetLastError = false)]
        [UnmanagedCallConv(CallConvs = new[] { typeof(CallConvCdecl) })]
        [SuppressGCTransition]
        public static unsafe partial int CSharpV8CallInfo_GetInt16ArrayArgument(CSharpV8CallInfoInternal* handle, int index, short** array, int* arrayLength);
        /// <summary>
        /// Uint16Array elements map to ushort.
        /// </summary>
        [LibraryImport(_nativeLibraryName, EntryPoint = "CSharpV8CallInfo_GetUint16ArrayArgument", SetLastError = false)]
        [UnmanagedCallConv(CallConvs = new[] { typeof(CallConvCdecl) })]
        [SuppressGCTransition]
        public static unsafe partial int CSharpV8CallInfo_GetUint16ArrayArgument(CSharpV8CallInfoInternal* handle, int index, ushort** array, int* arrayLength);
        /// <summary>
        /// Int32Array elements map to int, four bytes each.
        /// </summary>
        [LibraryImport(_nativeLibraryName, EntryPoint = "CSharpV8CallInfo_GetInt32ArrayArgument", SetLastError = false)]
        [UnmanagedCallConv(CallConvs = new[] { typeof(CallConvCdecl) })]
        [SuppressGCTransition]
        public static unsafe partial int CSharpV8CallInfo_GetInt32ArrayArgument(CSharpV8CallInfoInternal* handle, int index, int** array, int* arrayLength);
        /// <summary>
        /// Uint32Array elements map to uint.
        /// </summary>
        [LibraryImport(_nativeLibraryName, EntryPoint = "CSharpV8CallInfo_GetUint32ArrayArgument", SetLastError = false)]
        [UnmanagedCallConv(CallConvs = new[] { typeof(CallConvCdecl) })]
        [SuppressGCTransition]
        public static unsafe partial int CSharpV8CallInfo_GetUint32ArrayArgument(CSharpV8CallInfoInternal* handle, int index, uint** array, int* arrayLength);
        /// <summary>
        /// BigInt64Array elements map to long, eight bytes each.
        /// </summary>
        [LibraryImport(_nativeLibraryName, EntryPoint = "CSharpV8CallInfo_GetBigInt64ArrayArgument", SetLastError = false)]
        [UnmanagedCallConv(CallConvs = new[] { typeof(CallConvCdecl) })]
        [SuppressGCTransition]
        public static unsafe partial int CSharpV8CallInfo_GetBigInt64ArrayArgument(CSharpV8CallInfoInternal* handle, int index, long** array, int* arrayLength);
        /// <summary>
        /// BigUint64Array elements map to ulong.
        /// </summary>
        [LibraryImport(_nativeLibraryName, EntryPoint = "CSharpV8CallInfo_GetBigUint64ArrayArgument", SetLastError = false)]
        [UnmanagedCallConv(CallConvs = new[] { typeof(CallConvCdecl) })]
        [SuppressGCTransition]
        public static unsafe partial int CSharpV8CallInfo_GetBigUint64ArrayArgument(CSharpV8CallInfoInternal* handle, int index, ulong** array, int* arrayLength);
        /// <summary>
        /// Float16Array elements map to System.Half, the 2-byte IEEE binary16 type, so the widths
        /// match.
        /// </summary>
        [LibraryImport(_nativeLibraryName, EntryPoint = "CSharpV8CallInfo_GetFloat16ArrayArgument", SetLastError = false)]
        [UnmanagedCallConv(CallConvs = new[] { typeof(CallConvCdecl) })]
        [SuppressGCTransition]
        public static unsafe partial int CSharpV8CallInfo_GetFloat16ArrayArgument(CSharpV8CallInfoInternal* handle, int index, Half** array, int* arrayLength);
        /// <summary>
        /// Float32Array elements map to float.
        /// </summary>
        [LibraryImport(_nativeLibraryName, EntryPoint = "CSharpV8CallInfo_GetFloat32ArrayArgument", SetLastError = false)]
        [UnmanagedCallConv(CallConvs = new[] { typeof(CallConvCdecl) })]
        [SuppressGCTransition]
        public static unsafe partial int CSharpV8CallInfo_GetFloat32ArrayArgument(CSharpV8CallInfoInternal* handle, int index, float** array, int* arrayLength);
        /// <summary>
        /// Float64Array elements map to double.
        /// </summary>
        [LibraryImport(_nativeLibraryName, EntryPoint = "CSharpV8CallInfo_GetFloat64ArrayArgument", SetLastError = false)]
        [UnmanagedCallConv(CallConvs = new[] { typeof(CallConvCdecl) })]
        [SuppressGCTransition]
        public static unsafe partial int CSharpV8CallInfo_GetFloat64ArrayArgument(CSharpV8CallInfoInternal* handle, int index, double** array, int* arrayLength);
        /// <summary>
        /// The message is a char pointer with an explicit length, so it needs no null terminator on
        /// the managed side.
        /// </summary>
        [LibraryImport(_nativeLibraryName, EntryPoint = "CSharpV8CallInfo_ThrowErrorResult", SetLastError = false)]
        [UnmanagedCallConv(CallConvs = new[] { typeof(CallConvCdecl) })]
        [SuppressGCTransition]
        public static unsafe partial int CSharpV8CallInfo_ThrowErrorResult(CSharpV8CallInfoInternal* info, char* messagePtr, int length);
        /// <summary>
        /// Since char is two bytes, the string is handed over as UTF-16 code units together with
        /// their count.
        /// </summary>
        [LibraryImport(_nativeLibraryName, EntryPoint = "CSharpV8CallInfo_SetStringResult", SetLastError = false)]
        [UnmanagedCallConv(CallConvs = new[] { typeof(CallConvCdecl) })]
        [SuppressGCTransition]
        public static unsafe partial int CSharpV8CallInfo_SetStringResult(CSharpV8CallInfoInternal* info, char* stringValue, int length);
        /// <summary>
        /// Same pointer-and-length shape as SetStringResult, but it runs with a normal GC
        /// transition.
        /// </summary>
        [LibraryImport(_nativeLibraryName, EntryPoint = "CSharpV8CallInfo_SetScriptObjectResult", SetLastError = false)]
        [UnmanagedCallConv(CallConvs = new[] { typeof(CallConvCdecl) })]
        public static unsafe partial int CSharpV8CallInfo_SetScriptObjectResult(CSharpV8CallInfoInternal* info, char* jsonValue, int length);
        /// <summary>
        /// Like every typed-array result setter after it, this runs with a normal GC transition,
        /// unlike the scalar setters. Each takes an element pointer and a length.
        /// </summary>
        [LibraryImport(_nativeLibraryName, EntryPoint = "CSharpV8CallInfo_SetInt8ArrayResult", SetLastError = false)]
        [UnmanagedCallConv(CallConvs = new[] { typeof(CallConvCdecl) })]
        public static unsafe partial int CSharpV8CallInfo_SetInt8ArrayResult(CSharpV8CallInfoInternal* info, sbyte* array, int length);
        [LibraryImport(_nativeLibraryName, EntryPoint = "CSharpV8CallInfo_SetUint8ArrayResult", SetLastError = false)]
        [UnmanagedCallConv(CallConvs = new[] { typeof(CallConvCdecl) })]
        public static unsafe partial int CSharpV8CallInfo_SetUint8ArrayResult(CSharpV8CallInfoInternal* info, byte* array, int length);
        [LibraryImport(_nativeLibraryName, EntryPoint = "CSharpV8CallInfo_SetUint8ClampedArrayResult", SetLastError = false)]
        [UnmanagedCallConv(CallConvs = new[] { typeof(CallConvCdecl) })]
        public static unsafe partial int CSharpV8CallInfo_SetUint8ClampedArrayResult(CSharpV8CallInfoInternal* info, byte* array, int length);
        [LibraryImport(_nativeLibraryName, EntryPoint = "CSharpV8CallInfo_SetInt16ArrayResult", SetLastError = false)]
        [UnmanagedCallConv(CallConvs = new[] { typeof(CallConvCdecl) })]
        public static unsafe partial int CSharpV8CallInfo_SetInt16ArrayResult(CSharpV8CallInfoInternal* info, short* array, int length);
        [LibraryImport(_nativeLibraryName, EntryPoint = "CSharpV8CallInfo_SetUint16ArrayResult", SetLastError = false)]
        [UnmanagedCallConv(CallConvs = new[] { typeof(CallConvCdecl) })]
        public static unsafe partial int CSharpV8CallInfo_SetUint16ArrayResult(CSharpV8CallInfoInternal* info, ushort* array, int length);
        [LibraryImport(_nativeLibraryName, EntryPoint = "CSharpV8CallInfo_SetInt32ArrayResult", SetLastError = false)]
        [UnmanagedCallConv(CallConvs = new[] { typeof(CallConvCdecl) })]
        public static unsafe partial int CSharpV8CallInfo_SetInt32ArrayResult(CSharpV8CallInfoInternal* info, int* array, int length);
        [LibraryImport(_nativeLibraryName, EntryPoint = "CSharpV8CallInfo_SetUint32ArrayResult", SetLastError = false)]
        [UnmanagedCallConv(CallConvs = new[] { typeof(CallConvCdecl) })]
        public static unsafe partial int CSharpV8CallInfo_SetUint32ArrayResult(CSharpV8CallInfoInternal* info, uint* array, int length);
        [LibraryImport(_nativeLibraryName, EntryPoint = "CSharpV8CallInfo_SetBigInt64ArrayResult", SetLastError = false)]
        [UnmanagedCallConv(CallConvs = new[] { typeof(CallConvCdecl) })]
        public static unsafe partial int CSharpV8CallInfo_SetBigInt64ArrayResult(CSharpV8CallInfoInternal* info, long* array, int length);
        [LibraryImport(_nativeLibraryName, EntryPoint = "CSharpV8CallInfo_SetBigUint64ArrayResult", SetLastError = false)]
        [UnmanagedCallConv(CallConvs = new[] { typeof(CallConvCdecl) })]
        public static unsafe partial int CSharpV8CallInfo_SetBigUint64ArrayResult(CSharpV8CallInfoInternal* info, ulong* array, int length);
        /// <summary>
        /// Takes System.Half elements, matching Float16Array.
        /// </summary>
        [LibraryImport(_nativeLibraryName, EntryPoint = "CSharpV8CallInfo_SetFloat16ArrayResult", SetLastError = false)]
        [UnmanagedCallConv(CallConvs = new[] { typeof(CallConvCdecl) })]
        public static unsafe partial int CSharpV8CallInfo_SetFloat16ArrayResult(CSharpV8CallInfoInternal* info, Half* array, int length);
        [LibraryImport(_nativeLibraryName, EntryPoint = "CSharpV8CallInfo_SetFloat32ArrayResult", SetLastError = false)]
        [UnmanagedCallConv(CallConvs = new[] { typeof(CallConvCdecl) })]
        public static unsafe partial int CSharpV8CallInfo_SetFloat32ArrayResult(CSharpV8CallInfoInternal* info, float* array, int length);
        [LibraryImport(_nativeLibraryName, EntryPoint = "CSharpV8CallInfo_SetFloat64ArrayResult", SetLastError = false)]
        [UnmanagedCallConv(CallConvs = new[] { typeof(CallConvCdecl) })]
        public static unsafe partial int CSharpV8CallInfo_SetFloat64ArrayResult(CSharpV8CallInfoInternal* info, double* array, int length);
        /// <summary>
        /// The number is passed as a double, the width of a JavaScript number.
        /// </summary>
        [LibraryImport(_nativeLibraryName, EntryPoint = "CSharpV8CallInfo_SetNumberResult", SetLastError = false)]
        [UnmanagedCallConv(CallConvs = new[] { typeof(CallConvCdecl) })]
        [SuppressGCTransition]
        public static unsafe partial int CSharpV8CallInfo_SetNumberResult(CSharpV8CallInfoInternal* info, double numberValue);
        /// <summary>
        /// The boolean is passed as an int, which avoids bool marshalling.
        /// </summary>
        [LibraryImport(_nativeLibraryName, EntryPoint = "CSharpV8CallInfo_SetBooleanResult", SetLastError = false)]
        [UnmanagedCallConv(CallConvs = new[] { typeof(CallConvCdecl) })]
        [SuppressGCTransition]
        public static unsafe partial int CSharpV8CallInfo_SetBooleanResult(CSharpV8CallInfoInternal* info, int boolValue);
        /// <summary>
        /// Takes no value; only the call-info pointer is needed.
        /// </summary>
        [LibraryImport(_nativeLibraryName, EntryPoint = "CSharpV8CallInfo_SetNullResult", SetLastError = false)]
        [UnmanagedCallConv(CallConvs = new[] { typeof(CallConvCdecl) })]
        [SuppressGCTransition]
        public static unsafe partial int CSharpV8CallInfo_SetNullResult(CSharpV8CallInfoInternal* info);
        /// <summary>
        /// Returns an nint, the same type as the id taken by the CSharpV8Engine_SetPromiseResolver*
        /// calls. Like the other SuppressGCTransition calls, it must return quickly.
        /// </summary>
        [LibraryImport(_nativeLibraryName, EntryPoint = "CSharpV8CallInfo_SetPromiseResolverResult", SetLastError = false)]
        [UnmanagedCallConv(CallConvs = new[] { typeof(CallConvCdecl) })]
        [SuppressGCTransition]
        public static unsafe partial nint CSharpV8CallInfo_SetPromiseResolverResult(CSharpV8CallInfoInternal* info);
        /// <summary>
        /// Takes the id and success flag with no value, as every SetPromiseResolver* call here does
        /// before its own value arguments.
        /// </summary>
        [LibraryImport(_nativeLibraryName, EntryPoint = "CSharpV8Engine_SetPromiseResolverResult", SetLastError = false)]
        [UnmanagedCallConv(CallConvs = new[] { typeof(CallConvCdecl) })]
        public static unsafe partial int CSharpV8Engine_SetPromiseResolverResult(CSharpV8EngineInternal* engine, nint id, int success);
        [LibraryImport(_nativeLibraryName, EntryPoint = "CSharpV8Engine_SetPromiseResolverNullResult", SetLastError = false)]
        [UnmanagedCallConv(CallConvs = new[] { typeof(CallConvCdecl) })]
        public static unsafe partial int CSharpV8Engine_SetPromiseResolverNullResult(CSharpV8EngineInternal* engine, nint id, int success);
        /// <summary>
        /// The boolean value is passed as an int, separate from the success flag.
        /// </summary>
        [LibraryImport(_nativeLibraryName, EntryPoint = "CSharpV8Engine_SetPromiseResolverBooleanResult", SetLastError = false)]
        [UnmanagedCallConv(CallConvs = new[] { typeof(CallConvCdecl) })]
        public static unsafe partial int CSharpV8Engine_SetPromiseResolverBooleanResult(CSharpV8EngineInternal* engine, nint id, int success, int value);
        /// <summary>
        /// The value is a double.
        /// </summary>
        [LibraryImport(_nativeLibraryName, EntryPoint = "CSharpV8Engine_SetPromiseResolverNumberResult", SetLastError = false)]
        [UnmanagedCallConv(CallConvs = new[] { typeof(CallConvCdecl) })]
        public static unsafe partial int CSharpV8Engine_SetPromiseResolverNumberResult(CSharpV8EngineInternal* engine, nint id, int success, double value);
        /// <summary>
        /// The string is a char pointer with an int length.
        /// </summary>
        [LibraryImport(_nativeLibraryName, EntryPoint = "CSharpV8Engine_SetPromiseResolverStringResult", SetLastError = false)]
        [UnmanagedCallConv(CallConvs = new[] { typeof(CallConvCdecl) })]
        public static unsafe partial int CSharpV8Engine_SetPromiseResolverStringResult(CSharpV8EngineInternal* engine, nint id, int success, char* value, int length);
        /// <summary>
        /// Same pointer-and-length shape as the string variant.
        /// </summary>
        [LibraryImport(_nativeLibraryName, EntryPoint = "CSharpV8Engine_SetPromiseResolverScriptObjectResult", SetLastError = false)]
        [UnmanagedCallConv(CallConvs = new[] { typeof(CallConvCdecl) })]
        public static unsafe partial int CSharpV8Engine_SetPromiseResolverScriptObjectResult(CSharpV8EngineInternal* engine, nint id, int success, char* value, int length);
        /// <summary>
        /// name is a raw char pointer with no length, unlike the string variants. objPtr is an
        /// opaque nint.
        /// </summary>
        [LibraryImport(_nativeLibraryName, EntryPoint = "CSharpV8Engine_SetPromiseResolverHostObjectResult", SetLastError = false)]
        [UnmanagedCallConv(CallConvs = new[] { typeof(CallConvCdecl) })]
        public static unsafe partial int CSharpV8Engine_SetPromiseResolverHostObjectResult(CSharpV8EngineInternal* engine, nint id, int success, char* name, nint objPtr);
        /// <summary>
        /// The typed-array variants, from here to the Float64Array one, mirror the call-info
        /// setters with engine, id and success in front.
        /// </summary>
        [LibraryImport(_nativeLibraryName, EntryPoint = "CSharpV8Engine_SetPromiseResolverInt8ArrayResult", SetLastError = false)]
        [UnmanagedCallConv(CallConvs = new[] { typeof(CallConvCdecl) })]
        public static unsafe partial int CSharpV8Engine_SetPromiseResolverInt8ArrayResult(CSharpV8EngineInternal* engine, nint id, int success, sbyte* array, int length);
        [LibraryImport(_nativeLibraryName, EntryPoint = "CSharpV8Engine_SetPromiseResolverUint8ArrayResult", SetLastError = false)]
        [UnmanagedCallConv(CallConvs = new[] { typeof(CallConvCdecl) })]
        public static unsafe partial int CSharpV8Engine_SetPromiseResolverUint8ArrayResult(CSharpV8EngineInternal* engine, nint id, int success, byte* array, int length);
        [LibraryImport(_nativeLibraryName, EntryPoint = "CSharpV8Engine_SetPromiseResolverUint8ClampedArrayResult", SetLastError = false)]
        [UnmanagedCallConv(CallConvs = new[] { typeof(CallConvCdecl) })]
        public static unsafe partial int CSharpV8Engine_SetPromiseResolverUint8ClampedArrayResult(CSharpV8EngineInternal* engine, nint id, int success, byte* array, int length);
        [LibraryImport(_nativeLibraryName, EntryPoint = "CSharpV8Engine_SetPromiseResolverInt16ArrayResult", SetLastError = false)]
        [UnmanagedCallConv(CallConvs = new[] { typeof(CallConvCdecl) })]
        public static unsafe partial int CSharpV8Engine_SetPromiseResolverInt16ArrayResult(CSharpV8EngineInternal* engine, nint id, int success, short* array, int length);
        [LibraryImport(_nativeLibraryName, EntryPoint = "CSharpV8Engine_SetPromiseResolverUint16ArrayResult", SetLastError = false)]
        [UnmanagedCallConv(CallConvs = new[] { typeof(CallConvCdecl) })]
        public static unsafe partial int CSharpV8Engine_SetPromiseResolverUint16ArrayResult(CSharpV8EngineInternal* engine, nint id, int success, ushort* array, int length);
        [LibraryImport(_nativeLibraryName, EntryPoint = "CSharpV8Engine_SetPromiseResolverInt32ArrayResult", SetLastError = false)]
        [UnmanagedCallConv(CallConvs = new[] { typeof(CallConvCdecl) })]
        public static unsafe partial int CSharpV8Engine_SetPromiseResolverInt32ArrayResult(CSharpV8EngineInternal* engine, nint id, int success, int* array, int length);
        [LibraryImport(_nativeLibraryName, EntryPoint = "CSharpV8Engine_SetPromiseResolverUint32ArrayResult", SetLastError = false)]
        [UnmanagedCallConv(CallConvs = new[] { typeof(CallConvCdecl) })]
        public static unsafe partial int CSharpV8Engine_SetPromiseResolverUint32ArrayResult(CSharpV8EngineInternal* engine, nint id, int success, uint* array, int length);
        [LibraryImport(_nativeLibraryName, EntryPoint = "CSharpV8Engine_SetPromiseResolverBigInt64ArrayResult", SetLastError = false)]
        [UnmanagedCallConv(CallConvs = new[] { typeof(CallConvCdecl) })]
        public static unsafe partial int CSharpV8Engine_SetPromiseResolverBigInt64ArrayResult(CSharpV8EngineInternal* engine, nint id, int success, long* array, int length);
        [LibraryImport(_nativeLibraryName, EntryPoint = "CSharpV8Engine_SetPromiseResolverBigUint64ArrayResult", SetLastError = false)]
        [UnmanagedCallConv(CallConvs = new[] { typeof(CallConvCdecl) })]
        public static unsafe partial int CSharpV8Engine_SetPromiseResolverBigUint64ArrayResult(CSharpV8EngineInternal* engine, nint id, int success, ulong* array, int length);
        /// <summary>
        /// Takes System.Half elements.
        /// </summary>
        [LibraryImport(_nativeLibraryName, EntryPoint = "CSharpV8Engine_SetPromiseResolverFloat16ArrayResult", SetLastError = false)]
        [UnmanagedCallConv(CallConvs = new[] { typeof(CallConvCdecl) })]
        public static unsafe partial int CSharpV8Engine_SetPromiseResolverFloat16ArrayResult(CSharpV8EngineInternal* engine, nint id, int success, Half* array, int length);
        [LibraryImport(_nativeLibraryName, EntryPoint = "CSharpV8Engine_SetPromiseResolverFloat32ArrayResult", SetLastError = false)]
        [UnmanagedCallConv(CallConvs = new[] { typeof(CallConvCdecl) })]
        public static unsafe partial int CSharpV8Engine_SetPromiseResolverFloat32ArrayResult(CSharpV8EngineInternal* engine, nint id, int success, float* array, int length);
        [LibraryImport(_nativeLibraryName, EntryPoint = "CSharpV8Engine_SetPromiseResolverFloat64ArrayResult", SetLastError = false)]
        [UnmanagedCallConv(CallConvs = new[] { typeof(CallConvCdecl) })]
        public static unsafe partial int CSharpV8Engine_SetPromiseResolverFloat64ArrayResult(CSharpV8EngineInternal* engine, nint id, int success, double* array, int length);
        /// <summary>
        /// The count is written through the int pointer, separate from the int return.
        /// </summary>
        [LibraryImport(_nativeLibraryName, EntryPoint = "CSharpV8Engine_GetPromiseResolverCount", SetLastError = false)]
        [UnmanagedCallConv(CallConvs = new[] { typeof(CallConvCdecl) })]
        public static unsafe partial int CSharpV8Engine_GetPromiseResolverCount(CSharpV8EngineInternal* engine, int* count);
        /// <summary>
        /// The success flag, type and value are all written through caller-supplied pointers.
        /// </summary>
        [LibraryImport(_nativeLibraryName, EntryPoint = "CSharpV8Engine_GetPromiseResult", SetLastError = false)]
        [UnmanagedCallConv(CallConvs = new[] { typeof(CallConvCdecl) })]
        public static unsafe partial int CSharpV8Engine_GetPromiseResult(CSharpV8EngineInternal* engine, nint id, int* success, CSharpV8TypeInfo* resultType, CSharpV8VariantLength* resultValue);
        [LibraryImport(_nativeLibraryName, EntryPoint = "CSharpV8Engine_TerminateExecution", SetLastError = false)]
        [UnmanagedCallConv(CallConvs = new[] { typeof(CallConvCdecl) })]
        public static unsafe partial int CSharpV8Engine_TerminateExecution(CSharpV8EngineInternal* engine);
        [LibraryImport(_nativeLibraryName, EntryPoint = "CSharpV8Engine_CancelTerminateExecution", SetLastError = false)]
        [UnmanagedCallConv(CallConvs = new[] { typeof(CallConvCdecl) })]
        public static unsafe partial int CSharpV8Engine_CancelTerminateExecution(CSharpV8EngineInternal* engine);
        /// <summary>
        /// The answer comes back as an int, not a bool.
        /// </summary>
        [LibraryImport(_nativeLibraryName, EntryPoint = "CSharpV8Engine_IsExecutionTerminating", SetLastError = false)]
        [UnmanagedCallConv(CallConvs = new[] { typeof(CallConvCdecl) })]
        public static unsafe partial int CSharpV8Engine_IsExecutionTerminating(CSharpV8EngineInternal* engine);
        [LibraryImport(_nativeLibraryName, EntryPoint = "CSharpV8Engine_LowMemoryNotification", SetLastError = false)]
        [UnmanagedCallConv(CallConvs = new[] { typeof(CallConvCdecl) })]
        public static unsafe partial int CSharpV8Engine_LowMemoryNotification(CSharpV8EngineInternal* engine);
        [LibraryImport(_nativeLibraryName, EntryPoint = "CSharpV8Engine_PerformMicrotaskCheckpoint", SetLastError = false)]
        [UnmanagedCallConv(CallConvs = new[] { typeof(CallConvCdecl) })]
        public static unsafe partial int CSharpV8Engine_PerformMicrotaskCheckpoint(CSharpV8EngineInternal* engine);
        [LibraryImport(_nativeLibraryName, EntryPoint = "CSharpV8Engine_PumpMessageLoop", SetLastError = false)]
        [UnmanagedCallConv(CallConvs = new[] { typeof(CallConvCdecl) })]
        public static unsafe partial int CSharpV8Engine_PumpMessageLoop(CSharpV8EngineInternal* engine);
        /// <summary>
        /// Takes only the engine pointer; runtime deletion is a separate call.
        /// </summary>
        [LibraryImport(_nativeLibraryName, EntryPoint = "CSharpV8Engine_Delete", SetLastError = false)]
        [UnmanagedCallConv(CallConvs = new[] { typeof(CallConvCdecl) })]
        public static unsafe partial int CSharpV8Engine_Delete(CSharpV8EngineInternal* engine);
        /// <summary>
        /// A raw byte* that the stub neither converts nor frees.
        /// </summary>
        [LibraryImport(_nativeLibraryName, EntryPoint = "CSharpV8Engine_GetLastError", SetLastError = false)]
        [UnmanagedCallConv(CallConvs = new[] { typeof(CallConvCdecl) })]
        public static unsafe partial byte* CSharpV8Engine_GetLastError(CSharpV8EngineInternal* engine);
        /// <summary>
        /// Returned the same way as CSharpV8Engine_GetLastError: a raw byte* left for the caller to
        /// decode.
        /// </summary>
        [LibraryImport(_nativeLibraryName, EntryPoint = "CSharpV8Engine_GetStackTrace", SetLastError = false)]
        [UnmanagedCallConv(CallConvs = new[] { typeof(CallConvCdecl) })]
        public static unsafe partial byte* CSharpV8Engine_GetStackTrace(CSharpV8EngineInternal* engine);
    }
}
#pragma warning restore CS8981 // The type name only contains lower-cased ascii characters. Such names may become reserved for the language.
