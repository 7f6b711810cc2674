/*
 * Declares file-name lookups: two return path strings and three return a Stream.
 */
using System.IO;

namespace Cyravex.Base.Services.Resources
{
    public interface IImageResourceService
    {
        string FindArticlePath(string fileName);
        Stream GetArticleImage(string fileName);
        string GetGraphicFullPath(string simplePath);
        Stream GetNetImage(string fileName);
        Stream GetPotentialDistributionImage(string fileName);
    }
}
