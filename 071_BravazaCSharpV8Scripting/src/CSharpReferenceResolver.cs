using System;
using System.Reflection;
using System.Reflection.Metadata;
using Microsoft.CodeAnalysis;
using System.Collections.Immutable;

namespace Bravaza.CSharpV8.Scripting;

/// <summary>
/// The C# script reference resolver.
/// </summary>
public sealed class CSharpReferenceResolver : MetadataReferenceResolver
{
    /// <summary>
    /// All instances compare equal, so the hash is a constant derived from this fixed name to
    /// match.
    /// </summary>
    private const string _name = "CSharpReferenceResolver";

    /// <summary>
    /// Gets the singleton instance of the default instance of the <see cref="CSharpReferenceResolver"/> class.
    /// </summary>
    public static CSharpReferenceResolver Default { get; } = new CSharpReferenceResolver();

    /// <summary>
    /// Determines whether the specified object is equal to the current object.
    /// </summary>
    /// <param name="other">The object to compare with the current object.</param>
    /// <returns>True if the specified object is equal to the current object; otherwise, false.</returns>
    public override bool Equals(object other) => other is CSharpReferenceResolver;

    /// <summary>
    /// Serves as a hash function for this type. 
    /// </summary>
    /// <returns>The computed hash code.</returns>
    public override int GetHashCode() => _name.GetHashCode(StringComparison.Ordinal);

    /// <summary>
    /// Override base class implementation to resolve script references in the custom script debug metadata.
    /// </summary>
    /// <param name="reference">The reference.</param>
    /// <param name="baseFilePath">The from assembly.</param>
    /// <param name="properties">The metadata properties.</param>
    /// <returns>An immutable array of portable executable references.</returns>
    public override ImmutableArray<PortableExecutableReference> ResolveReference(string reference, string baseFilePath, MetadataReferenceProperties properties)
        => [GetReference(typeof(object))];

    /// <summary>
    /// Gets the specified script type reference.
    /// </summary>
    /// <param name="type">The portable executable reference type.</param>
    /// <returns>The reference to the into the metadata of the specified Common Intermediate Language (CIL) assembly.</returns>
    /// <exception cref="InvalidOperationException">When the raw module metadata has failed to create from the specified type.</exception>
    private unsafe static PortableExecutableReference GetReference(Type type)
    {
        byte* peImage;
        int size;

        // Raw metadata is only available for assemblies loaded from an in-memory or file image the
        // runtime can expose; otherwise this throws.
        if (!type.Assembly.TryGetRawMetadata(out peImage, out size))
        {
            throw new InvalidOperationException($"could not get raw metadata for type: {type}");
        }

        // The pointer is used without copying, relying on the loaded assembly image staying in
        // memory for the life of the process.
        var metadata = ModuleMetadata.CreateFromMetadata((nint)peImage, size);
        return AssemblyMetadata.Create(metadata).GetReference();
    }
}
