/*
 * Abstracts file access behind path-based calls: Open reports the granted access as FileModes
 * flags, and the read, write, attribute and delete calls take the same path string.
 */
using System;
using System.IO;
using System.Text;

namespace Cyravex.Business.ProductDefinition.Services;

/// <summary>
/// Denied is zero, and ReadWrite equals Read | Write, so a flag test can check each right on its
/// own.
/// </summary>
[Flags]
public enum FileModes
{
    Denied = 0,
    Read = 0b0001,
    Write = 0b0010,
    ReadWrite = 0b0011
}

public interface IFileAccess
{
    bool CanRead(string path);
    bool CanWrite(string path);
    bool Close(string path);
    bool Delete(string path);
    bool Exists(string path);
    FileAttributes GetAttributes(string path);
    FileModes Open(string path);
    Stream ReadAllAsStream(string path);
    string ReadAllAsText(string path);
    void SetAttributes(string path, FileAttributes fileAttributes);

    /// <summary>
    /// Encoding and attributes are optional; callers that omit them pass null and
    /// FileAttributes.Normal.
    /// </summary>
    void WriteAllText(string path, string content, Encoding? encoding = null,
        FileAttributes fileAttributes = FileAttributes.Normal);
}
