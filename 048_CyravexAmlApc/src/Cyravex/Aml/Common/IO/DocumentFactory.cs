// Missing from the first commit: creates the empty CAEX document that an AutomationML export fills.
using Cyravex.Aml.Common.Schema;

namespace Cyravex.Aml.Common.IO;

public static class DocumentFactory
{
    public static CAEXFile CreateDocument(string fileName)
    {
        return new CAEXFile { FileName = fileName, InstanceHierarchy = [] };
    }

    /// <summary>
    /// The instance hierarchy named after the project that holds the exported automation project as
    /// its one internal element.
    /// </summary>
    public static CAEXFileInstanceHierarchy CreateInstanceHierarchy(string name, Cyravex.Aml.Apc.Common.Interface.IModelBase project)
    {
        return new CAEXFileInstanceHierarchy { Name = name, InternalElement = [(InternalElementType)project] };
    }
}
