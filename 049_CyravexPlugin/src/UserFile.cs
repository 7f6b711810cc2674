using System.IO;
namespace Cyravex.Plugin;

/// <summary>
///   Represents a meta data file
/// </summary>
/// <remarks>If you want to use files as configuration for a extensible group type use <seealso cref="ProductionDataType.ExtensibleGroup"/> with this object model</remarks>
public class UserFile
{
    /// <summary>
    ///   The id of the file
    /// </summary>
    public int Id { get; init; }

    /// <summary>
    ///   The name of the file
    /// </summary>
    public string Name { get; init; }

    /// <summary>
    ///   The file content
    /// </summary>
    public Stream Content { get; init; }

    /// <summary>
    ///   The file type
    /// </summary>
    public string Type { get; init; }

    /// <summary>
    ///   The upload time
    /// </summary>
    public DateTime UploadTime { get; init; }

    /// <summary>
    /// Unlike the init-only properties, Version has a public setter and can be changed after the
    /// object is created.
    /// </summary>
    public string Version { get; set; }
}
