/*
 * Compiles C# script text with Roslyn into an in-memory assembly, loads it into the default load
 * context and returns a delegate that runs the script's entry point. GetCompilation parses the
 * text as a script against references built from the assemblies already loaded. Compile emits the
 * assembly, adding a portable PDB when debug information is requested, and GetEntryPoint binds the
 * generated submission method by reflection. RunAsync is Compile followed by one invocation.
 */
using System.Reflection;
using System.Reflection.Metadata;
using System.Runtime.Loader;
using System.Text;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.Emit;
using Microsoft.CodeAnalysis.Scripting;

namespace Bravaza.CSharpV8.Scripting;

public static class CSharpScriptBuilder
{
    public static Func<Task<(object Result, object Globals)>> Compile(string sourceText, Microsoft.CodeAnalysis.Scripting.ScriptOptions options, Type? globalsType = null, object? globals = null, CancellationToken token = default)
    {
        var compilation = GetCompilation(sourceText, options, globalsType);

        using var peStream = new MemoryStream();
        using var pdbStream = new MemoryStream();
        var result = compilation.Emit(peStream, options.EmitDebugInformation ? pdbStream : null, options: options.EmitDebugInformation ? new EmitOptions(debugInformationFormat: DebugInformationFormat.PortablePdb) : new EmitOptions(), cancellationToken: token);
        // Both streams are rewound because Emit leaves them at their end and LoadFromStream reads
        // from the current position.
        peStream.Position = 0;
        pdbStream.Position = 0;

        if (!result.Success)
        {
            throw new InvalidOperationException(GetErrorFormDiagnostics(result.Diagnostics));
        }

        // The default load context cannot unload, so every compiled script assembly stays loaded
        // for the life of the process.
        var assembly = AssemblyLoadContext.Default.LoadFromStream(peStream, pdbStream);
        var submission = GetEntryPoint(compilation, assembly, token);
        return async () =>
        {
            // Slot 0 carries the globals object and slot 1 starts null; whatever the entry point
            // stores in slot 1 is returned as Globals. A fresh array is built per call, so the
            // delegate can run repeatedly.
            var globalsArray = new object[] { globals!, null! };
            var result = await submission(globalsArray).ConfigureAwait(false);
            return (result, globalsArray[1]);
        };
    }

    public static async Task<(object Result, object Globals)> RunAsync(string sourceText, Microsoft.CodeAnalysis.Scripting.ScriptOptions options, Type? globalsType = null, object? globals = null, CancellationToken token = default)
    {
        return await Compile(sourceText, options, globalsType, globals, token).Invoke().ConfigureAwait(false);
    }

    private static string GetErrorFormDiagnostics(System.Collections.Immutable.ImmutableArray<Diagnostic> diagnostics)
    {
        var sb = new StringBuilder();
        foreach (var diag in diagnostics)
        {
            _ = sb.AppendLine(diag.ToString());
        }

        return sb.ToString();
    }

    /// <summary>
    /// Maps the entry point symbol to a runtime method by joining namespace and type metadata
    /// names, loading that type from the emitted assembly (throwing if absent) and wrapping the
    /// method as a delegate.
    /// </summary>
    private static Func<object[], Task<object>> GetEntryPoint(CSharpCompilation compilation, Assembly scriptAssembly, CancellationToken token = default)
    {
        var entryPoint = compilation.GetEntryPoint(token) ?? throw new InvalidOperationException("entry point could be found");
        var typeName = entryPoint.ContainingNamespace.MetadataName + "." + entryPoint.ContainingType.MetadataName;
        var type_ = scriptAssembly.GetType(typeName, true, false);
        var method = type_?.GetTypeInfo().GetDeclaredMethod(entryPoint.MetadataName) ?? throw new InvalidOperationException("entry point could be found");
        return method.CreateDelegate<Func<object[], Task<object>>>() ?? throw new InvalidOperationException("entry point could be found");
    }

    private static CSharpCompilation GetCompilation(string sourceText, Microsoft.CodeAnalysis.Scripting.ScriptOptions options, Type? globalsType)
    {
        MetadataReference[] references = GetReferences();
        byte[] buffer = Encoding.UTF8.GetBytes(sourceText);
        // The text is UTF-8 encoded and parsed as Script code at the preview language version;
        // options.FilePath becomes the tree's path in diagnostics and debug info.
        var syntaxTree = SyntaxFactory.ParseSyntaxTree(Microsoft.CodeAnalysis.Text.SourceText.From(buffer, buffer.Length, Encoding.UTF8, Microsoft.CodeAnalysis.Text.SourceHashAlgorithm.Sha1, canBeEmbedded: false, throwIfBinaryDetected: false), new CSharpParseOptions(LanguageVersion.Preview, DocumentationMode.Parse, Microsoft.CodeAnalysis.SourceCodeKind.Script, null), options.FilePath);
        // A 32-character hex GUID makes the assembly and script class names unique for each
        // compilation.
        var id = Guid.NewGuid().ToString("N");
        string scriptClassName = "Script" + id;
        string fullyQualifiedScriptClassName = "ScriptClass" + id;
        return CSharpCompilation.CreateScriptCompilation(scriptClassName, syntaxTree, references, new CSharpCompilationOptions(OutputKind.DynamicallyLinkedLibrary, assemblyIdentityComparer: DesktopAssemblyIdentityComparer.Default, scriptClassName: fullyQualifiedScriptClassName, usings: options.Imports, optimizationLevel: options.OptimizationLevel, checkOverflow: options.CheckOverflow, allowUnsafe: options.AllowUnsafe, warningLevel: options.WarningLevel, sourceReferenceResolver: options.SourceResolver, metadataReferenceResolver: options.MetadataResolver), returnType: typeof(object), globalsType: globalsType);
    }

    /// <summary>
    /// References every assembly in the default load context that exposes raw in-memory metadata,
    /// skipping the rest, so a script sees only assemblies loaded at call time. unsafe is needed
    /// because the metadata arrives as a byte pointer.
    /// </summary>
    private static unsafe MetadataReference[] GetReferences()
    {
        List<MetadataReference> references = [];
        foreach (var assembly in AssemblyLoadContext.Default.Assemblies)
        {
            if (assembly.TryGetRawMetadata(out var blob, out var length))
            {
                var moduleMetadata = ModuleMetadata.CreateFromMetadata((IntPtr)blob, length);
                var assemblyMedata = AssemblyMetadata.Create(moduleMetadata);
                var pe = assemblyMedata.GetReference();
                references.Add(pe);
            }
        }

        return references.ToArray();
    }
}
