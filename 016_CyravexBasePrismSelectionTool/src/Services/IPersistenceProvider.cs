/*
 * Sets a named output medium and saves content into a given stream.
 */
namespace Cyravex.Base.Prism.SelectionTool.Services
{
    using System.IO;

    public interface IPersistenceProvider
    {
        void SetOutputMedium(string outputMedium);

        void Save(Stream stream);
    }
}
