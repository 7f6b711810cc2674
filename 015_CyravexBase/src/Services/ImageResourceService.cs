/*
 * Resolves image files by name, either as a path on disk or as a readable stream. The three stream
 * getters each pass a fixed subfolder name to GetImageStream, which joins the application base
 * directory, the configured data folder, that subfolder and the file name. FindArticlePath
 * searches under the entry assembly folder, and GetGraphicFullPath resolves against the base
 * directory. Empty names give null, except in GetGraphicFullPath, which throws.
 */
using Cyravex.Business.Configuration;
using Cyravex.IO;
using Cyravex.Reflection;
using System;
using System.IO;
using System.Linq;

namespace Cyravex.Base.Services;

public class ImageResourceService : Resources.IImageResourceService
{
    private readonly IConfiguration _configuration;

    private const string ArticleGraphicsFolder = "ArticleGraphics.";
    private const string NetGraphicsFolder = "NetGraphics.";
    private const string PotentialDistributionFolder = "PotentialDistribution.";
    public ImageResourceService(IConfiguration configuration)
    {
        _configuration = configuration;
    }

    public string FindArticlePath(string fileName)
    {
        if (String.IsNullOrEmpty(fileName))
        {
            return null;
        }

        string extension = Path.GetExtension(fileName);

        if (String.IsNullOrEmpty(extension))
        {
            return null;
        }

        // Matches by substring on the full path and takes the first hit, so "a.png" also matches
        // "data.png".
        return DirectoryHelper.GetFilesRecursively(AssemblyHelper.GetEntryAssemblyFolder(), "*" + extension).FirstOrDefault(file => file.Contains(fileName));
    }

    public Stream GetArticleImage(string fileName)
    {
        if (String.IsNullOrEmpty(fileName))
        {
            return null;
        }

        return GetImageStream(fileName, ArticleGraphicsFolder);
    }

    public string GetGraphicFullPath(string simplePath)
    {
        if (String.IsNullOrEmpty(simplePath))
            throw new ArgumentNullException(nameof(simplePath));
        // Interning makes equal resolved paths share one string instance.
        return String.Intern(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, simplePath));
    }

    private Stream GetImageStream(string fileName, string fileFolder)
    {
        if (String.IsNullOrEmpty(fileName))
        {
            return null;
        }

        if (String.IsNullOrEmpty(fileFolder))
        {
            return null;
        }

        // The file stream is closed when this method returns, so its contents are copied into
        // memory first.
        using var fs = File.OpenRead(Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, _configuration.DataFolderPath), fileFolder, fileName));
        MemoryStream ms = new();
        fs.CopyTo(ms);
        // Rewinds so the caller reads from the first byte, and the caller owns the returned
        // stream.
        ms.Seek(0, SeekOrigin.Begin);
        return ms;
    }

    public Stream GetNetImage(string fileName)
    {
        if (String.IsNullOrEmpty(fileName))
        {
            return null;
        }

        return GetImageStream(fileName, NetGraphicsFolder);
    }

    public Stream GetPotentialDistributionImage(string fileName)
    {
        if (String.IsNullOrEmpty(fileName))
        {
            return null;
        }

        return GetImageStream(fileName, PotentialDistributionFolder);
    }
}
