// Missing from the first commit: creates the empty CAEX document that an AutomationML export fills.
using Cyravex.Aml.Common.Schema;

namespace Cyravex.Aml.Common.IO;

public static class DocumentFactory
{
    public static CAEXFile CreateDocument(string fileName)
    {
        return new CAEXFile { FileName = fileName, InstanceHierarchy = [] };
    }
}
