/*
 * Loads the CSharpV8Native library from a platform folder beside this assembly, and declares the
 * native entry points for the runtime, object templates and engine. The static constructor
 * installs ImportResolver for this assembly and only then calls CSharpV8Runtime.Initialize, so
 * library resolution is in place before any stub in this class can be bound. ImportResolver builds
 * the file path from two parts. GetLibraryDirectory supplies the assembly folder plus Libs and the
 * RID from GetRid, and GetLibraryName supplies the OS file name. Each LibraryImport stub is
 * source-generated, uses cdecl and captures no OS error. Strings cross as UTF-8 or UTF-16
 * depending on the attribute on each parameter.
 */
#pragma warning disable CS0109 // Member does not hide an inherited member; new keyword is not required
using Bravaza.CSharpV8.Core;
using System;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using static Bravaza.CSharpV8.Core.CSharpV8Library;

namespace Bravaza.CSharpV8.Core
{
    #nullable enable
    internal static partial class CSharpV8Library
    {
        /// <summary>
        /// Runs once, before the first access to any static member of this class, the generated
        /// stubs included. The resolver is registered first, so any native call reached from
        /// CSharpV8Runtime.Initialize already binds through ImportResolver. SetDllImportResolver
        /// throws if a resolver is already registered for the assembly, so it can be set in only
        /// one place.
        /// </summary>
        static CSharpV8Library()
        {
            NativeLibrary.SetDllImportResolver(typeof(CSharpV8Library).Assembly, ImportResolver);
            CSharpV8Runtime.Initialize();
        }

        /// <summary>
        /// The runtime calls this when a P/Invoke in this assembly needs a library, and only the
        /// name CSharpV8Native is handled. Returning zero, for another name or after a failed
        /// TryLoad, makes the runtime fall back to its default probing. Example on 64-bit Linux:
        /// the result is the assembly folder, then Libs, then linux-x64, then libCSharpV8Native.so.
        /// </summary>
        private static nint ImportResolver(string libraryName, Assembly assembly, DllImportSearchPath? searchPath)
        {
            nint handle = 0;
            if (libraryName == _nativeLibraryName)
            {
                // TryLoad reports failure through its result and a zero handle rather than
                // throwing. Arguments are evaluated left to right, so on an unsupported platform
                // GetRid throws inside GetLibraryDirectory before TryLoad runs.
                NativeLibrary.TryLoad(Path.Combine(GetLibraryDirectory(), GetLibraryName()), assembly, null, out handle);
            }
            return handle;
        }

        /// <summary>
        /// Chooses the file name by operating system alone, following each platform's prefix and
        /// extension convention.
        /// </summary>
        private static string GetLibraryName()
        {
            if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
            {
                return "CSharpV8Native.dll";
            }
            if (RuntimeInformation.IsOSPlatform(OSPlatform.Linux))
            {
                return "libCSharpV8Native.so";
            }
            if (RuntimeInformation.IsOSPlatform(OSPlatform.OSX))
            {
                return "libCSharpV8Native.dylib";
            }
            // Any other OS gets the bare logical name, with no prefix or extension.
            return _nativeLibraryName;
        }

        private static string GetLibraryDirectory()
        {
            // Location is empty when the assembly is loaded from memory or bundled into a
            // single-file app. In that case AppContext.BaseDirectory is used.
            string location = Assembly.GetExecutingAssembly().Location;
            // GetDirectoryName returns null for a root path, and that case takes the same
            // fallback.
            string baseDirectory = string.IsNullOrEmpty(location)
                ? AppContext.BaseDirectory
                : Path.GetDirectoryName(location) ?? AppContext.BaseDirectory;
            // Native binaries must therefore sit in one subfolder per RID under Libs.
            return Path.Combine(baseDirectory, "Libs", GetRid());
        }

        /// <summary>
        /// Tests only the OS and an 8-byte pointer width. The method is unsafe because sizeof(nint)
        /// is not a compile-time constant.
        /// </summary>
        private static unsafe string GetRid()
        {
            if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows) && sizeof(nint) == 8)
            {
                return "win-x64";
            }
            if (RuntimeInformation.IsOSPlatform(OSPlatform.Linux) && sizeof(nint) == 8)
            {
                return "linux-x64";
            }
            if (RuntimeInformation.IsOSPlatform(OSPlatform.OSX) && sizeof(nint) == 8)
            {
                return "osx-x64";
            }
            // A 32-bit process, or any other OS, reaches this throw, which is raised from within
            // ImportResolver.
            throw new InvalidOperationException("platform not supported (must be win-x64, linux-x64 or osx-x64)");
        }

        /// <summary>
        /// executablePath is marshalled as a null-terminated UTF-8 string. With SetLastError false,
        /// no OS error is captured after any of these calls.
        /// </summary>
        [LibraryImport(_nativeLibraryName, EntryPoint = "CSharpV8Runtime_Initialize", SetLastError = false)]
        [UnmanagedCallConv(CallConvs = new[] { typeof(CallConvCdecl) })]
        public static partial int CSharpV8Runtime_Initialize([MarshalAs(UnmanagedType.LPUTF8Str)] string executablePath);

        /// <summary>
        /// Both flags are plain ints, so no bool marshalling is involved. The runtime pointer comes
        /// back through the out parameter, and the int return is kept separate.
        /// </summary>
        [LibraryImport(_nativeLibraryName, EntryPoint = "CSharpV8Runtime_CreateRuntime", SetLastError = false)]
        [UnmanagedCallConv(CallConvs = new[] { typeof(CallConvCdecl) })]
        public static unsafe partial int CSharpV8Runtime_CreateRuntime(int enableDebug, int pauseOnStart, out CSharpV8RuntimeInternal* runtime);

        /// <summary>
        /// Takes a runtime pointer such as the one written by CSharpV8Runtime_CreateRuntime, and
        /// writes the engine pointer through out.
        /// </summary>
        [LibraryImport(_nativeLibraryName, EntryPoint = "CSharpV8Runtime_CreateEngine", SetLastError = false)]
        [UnmanagedCallConv(CallConvs = new[] { typeof(CallConvCdecl) })]
        public static unsafe partial int CSharpV8Runtime_CreateEngine(CSharpV8RuntimeInternal* runtime, out CSharpV8EngineInternal* engine);

        /// <summary>
        /// name is LPWStr, so it is marshalled as UTF-16, unlike the UTF-8 names of most other
        /// imports. Changing either attribute changes the bytes the native side receives.
        /// </summary>
        [LibraryImport(_nativeLibraryName, EntryPoint = "CSharpV8Runtime_CreateObjectTemplate", SetLastError = false)]
        [UnmanagedCallConv(CallConvs = new[] { typeof(CallConvCdecl) })]
        public static unsafe partial int CSharpV8Runtime_CreateObjectTemplate(CSharpV8RuntimeInternal* runtime, [MarshalAs(UnmanagedType.LPWStr)] string name, out CSharpV8ObjectTemplateInternal* objectTemplateHandle);

        [LibraryImport(_nativeLibraryName, EntryPoint = "CSharpV8Runtime_SendInspectorRequest", SetLastError = false)]
        [UnmanagedCallConv(CallConvs = new[] { typeof(CallConvCdecl) })]
        public static unsafe partial int CSharpV8Runtime_SendInspectorRequest(CSharpV8RuntimeInternal* runtime, [MarshalAs(UnmanagedType.LPUTF8Str)] string message);

        /// <summary>
        /// The delegate is turned into a function pointer for this call only. The caller must keep
        /// the delegate instance reachable as long as native code may invoke it, or the collector
        /// can reclaim it and leave the pointer dangling.
        /// </summary>
        [LibraryImport(_nativeLibraryName, EntryPoint = "CSharpV8Runtime_SetInspectorResponseCallback", SetLastError = false)]
        [UnmanagedCallConv(CallConvs = new[] { typeof(CallConvCdecl) })]
        public static unsafe partial int CSharpV8Runtime_SetInspectorResponseCallback(CSharpV8RuntimeInternal* runtime, [MarshalAs(UnmanagedType.FunctionPtr)] CSharpV8InspectorCallback func);

        [LibraryImport(_nativeLibraryName, EntryPoint = "CSharpV8Runtime_StartProfiling", SetLastError = false)]
        [UnmanagedCallConv(CallConvs = new[] { typeof(CallConvCdecl) })]
        public static unsafe partial int CSharpV8Runtime_StartProfiling(CSharpV8RuntimeInternal* runtime, [MarshalAs(UnmanagedType.LPUTF8Str)] string name);

        /// <summary>
        /// The generated marshaller converts the returned UTF-8 pointer into a managed string. By
        /// contrast, the byte* results of CSharpV8Engine_GetLastError arrive unconverted.
        /// </summary>
        [LibraryImport(_nativeLibraryName, EntryPoint = "CSharpV8Runtime_StopProfiling", SetLastError = false)]
        [UnmanagedCallConv(CallConvs = new[] { typeof(CallConvCdecl) })]
        [return: MarshalAs(UnmanagedType.LPUTF8Str)]
        public static unsafe partial string CSharpV8Runtime_StopProfiling(CSharpV8RuntimeInternal* runtime, [MarshalAs(UnmanagedType.LPUTF8Str)] string name);

        /// <summary>
        /// This overload takes a raw cdecl function pointer, which must come from a static method
        /// marked UnmanagedCallersOnly. No delegate is involved, so there is no delegate lifetime
        /// to manage. Both overloads bind to the same native export.
        /// </summary>
        [LibraryImport(_nativeLibraryName, EntryPoint = "CSharpV8ObjectTemplate_AddFunction", SetLastError = false)]
        [UnmanagedCallConv(CallConvs = new[] { typeof(CallConvCdecl) })]
        public static unsafe partial int CSharpV8ObjectTemplate_AddFunction(CSharpV8ObjectTemplateInternal* objectTemplate, [MarshalAs(UnmanagedType.LPUTF8Str)] string name, delegate* unmanaged[Cdecl]<CSharpV8CallInfoInternal*, nint, void> func);

        /// <summary>
        /// The delegate overload of the same export. The delegate must stay reachable while the
        /// template may still call it.
        /// </summary>
        [LibraryImport(_nativeLibraryName, EntryPoint = "CSharpV8ObjectTemplate_AddFunction", SetLastError = false)]
        [UnmanagedCallConv(CallConvs = new[] { typeof(CallConvCdecl) })]
        public static unsafe partial int CSharpV8ObjectTemplate_AddFunction(CSharpV8ObjectTemplateInternal* objectTemplate, [MarshalAs(UnmanagedType.LPUTF8Str)] string name, [MarshalAs(UnmanagedType.FunctionPtr)] CSharpV8FunctionCallback func);

        /// <summary>
        /// Runs entirely in managed code: it reads the struct's Length field directly, with no
        /// native call. A null info yields 0 instead of a fault.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static unsafe int CSharpV8CallInfo_GetArgumentCount(CSharpV8CallInfoInternal* info)
        {
            if (info == null)
            {
                return 0;
            }
            return info->Length;
        }

        /// <summary>
        /// SuppressGCTransition skips the switch to preemptive GC mode. The native function must
        /// therefore be short, must not block and must not call back into managed code. name is
        /// again UTF-16.
        /// </summary>
        [LibraryImport(_nativeLibraryName, EntryPoint = "CSharpV8CallInfo_SetHostObjectResult", SetLastError = false)]
        [UnmanagedCallConv(CallConvs = new[] { typeof(CallConvCdecl) })]
        [SuppressGCTransition]
        public static unsafe partial int CSharpV8CallInfo_SetHostObjectResult(CSharpV8CallInfoInternal* info, [MarshalAs(UnmanagedType.LPWStr)] string name, nint objPtr);

        /// <summary>
        /// Follows the same delegate-lifetime rule as the inspector callback.
        /// </summary>
        [LibraryImport(_nativeLibraryName, EntryPoint = "CSharpV8Engine_AddGlobalFunction", SetLastError = false)]
        [UnmanagedCallConv(CallConvs = new[] { typeof(CallConvCdecl) })]
        public static unsafe partial int CSharpV8Engine_AddGlobalFunction(CSharpV8EngineInternal* engine, [MarshalAs(UnmanagedType.LPUTF8Str)] string name, [MarshalAs(UnmanagedType.FunctionPtr)] CSharpV8FunctionCallback func);

        /// <summary>
        /// objPtr is an opaque nint handed through as is. objectTemplate is a pointer such as the
        /// one written by CSharpV8Runtime_CreateObjectTemplate.
        /// </summary>
        [LibraryImport(_nativeLibraryName, EntryPoint = "CSharpV8Engine_AddGlobalObject", SetLastError = false)]
        [UnmanagedCallConv(CallConvs = new[] { typeof(CallConvCdecl) })]
        public static unsafe partial int CSharpV8Engine_AddGlobalObject(CSharpV8EngineInternal* engine, [MarshalAs(UnmanagedType.LPUTF8Str)] string name, CSharpV8ObjectTemplateInternal* objectTemplate, nint objPtr);

        [LibraryImport(_nativeLibraryName, EntryPoint = "CSharpV8Engine_Has", SetLastError = false)]
        [UnmanagedCallConv(CallConvs = new[] { typeof(CallConvCdecl) })]
        public static unsafe partial int CSharpV8Engine_Has(CSharpV8EngineInternal* engine, [MarshalAs(UnmanagedType.LPUTF8Str)] string key);

        /// <summary>
        /// A single length serves both typeArgs and args. resultType and resultValue point at
        /// storage the caller provides.
        /// </summary>
        [LibraryImport(_nativeLibraryName, EntryPoint = "CSharpV8Engine_Invoke", SetLastError = false)]
        [UnmanagedCallConv(CallConvs = new[] { typeof(CallConvCdecl) })]
        public static unsafe partial int CSharpV8Engine_Invoke(CSharpV8EngineInternal* engine, [MarshalAs(UnmanagedType.LPUTF8Str)] string function, CSharpV8TypeInfo* typeArgs, CSharpV8VariantLength* args, int length, CSharpV8TypeInfo* resultType, CSharpV8VariantLength* resultValue);

        [LibraryImport(_nativeLibraryName, EntryPoint = "CSharpV8Engine_Run", SetLastError = false)]
        [UnmanagedCallConv(CallConvs = new[] { typeof(CallConvCdecl) })]
        public static unsafe partial int CSharpV8Engine_Run(CSharpV8EngineInternal* engine, [MarshalAs(UnmanagedType.LPUTF8Str)] string code, CSharpV8TypeInfo* resultType, CSharpV8VariantLength* resultValue);

        /// <summary>
        /// Differs from CSharpV8Engine_Run by an extra UTF-8 name and an int enableModules flag.
        /// </summary>
        [LibraryImport(_nativeLibraryName, EntryPoint = "CSharpV8Engine_RunDocument", SetLastError = false)]
        [UnmanagedCallConv(CallConvs = new[] { typeof(CallConvCdecl) })]
        public static unsafe partial int CSharpV8Engine_RunDocument(CSharpV8EngineInternal* engine, [MarshalAs(UnmanagedType.LPUTF8Str)] string code, [MarshalAs(UnmanagedType.LPUTF8Str)] string name, int enableModules, CSharpV8TypeInfo* resultType, CSharpV8VariantLength* resultValue);

        /// <summary>
        /// This and the three setters after it each take a delegate, and the caller owns each
        /// delegate's lifetime.
        /// </summary>
        [LibraryImport(_nativeLibraryName, EntryPoint = "CSharpV8Engine_SetWeakCallback", SetLastError = false)]
        [UnmanagedCallConv(CallConvs = new[] { typeof(CallConvCdecl) })]
        public static unsafe partial int CSharpV8Engine_SetWeakCallback(CSharpV8EngineInternal* engine, [MarshalAs(UnmanagedType.FunctionPtr)] CSharpV8WeakCallback func);

        [LibraryImport(_nativeLibraryName, EntryPoint = "CSharpV8Engine_SetPromiseCallback", SetLastError = false)]
        [UnmanagedCallConv(CallConvs = new[] { typeof(CallConvCdecl) })]
        public static unsafe partial int CSharpV8Engine_SetPromiseCallback(CSharpV8EngineInternal* engine, [MarshalAs(UnmanagedType.FunctionPtr)] CSharpV8PromiseCallback func);

        [LibraryImport(_nativeLibraryName, EntryPoint = "CSharpV8Engine_SetPromiseRejectCallback", SetLastError = false)]
        [UnmanagedCallConv(CallConvs = new[] { typeof(CallConvCdecl) })]
        public static unsafe partial int CSharpV8Engine_SetPromiseRejectCallback(CSharpV8EngineInternal* engine, [MarshalAs(UnmanagedType.FunctionPtr)] CSharpV8PromiseRejectCallback func);

        [LibraryImport(_nativeLibraryName, EntryPoint = "CSharpV8Engine_SetImportResolverCallback", SetLastError = false)]
        [UnmanagedCallConv(CallConvs = new[] { typeof(CallConvCdecl) })]
        public static unsafe partial int CSharpV8Engine_SetImportResolverCallback(CSharpV8EngineInternal* engine, [MarshalAs(UnmanagedType.FunctionPtr)] CSharpV8ImportResolverCallback func);
    }
}
#pragma warning restore CS0109
