/*
 * Reads the V140 automation project out of a loaded CAEX document. It takes the first internal
 * element of the first instance hierarchy and passes it to the shared GetElements walk.
 */
using System.Linq;
using Cyravex.Aml.Apc.Common;
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Common.Schema;

namespace Cyravex.Aml.Apc.V140.Implementation;

/// <summary>
/// Model initializer for v140 schema.
/// </summary>
internal class ModelInitializer : ModelInitializerBase, IModelInitializer
{
    private readonly CAEXFile _document;
    
    public ModelInitializer(CAEXFile document)
    {
        _document = document;
    }

    public IAutomationProjectTree GetAutomationProject()
    {
        // First throws InvalidOperationException when the document has no instance hierarchy, or
        // when that hierarchy has no internal element.
        var instance = _document.InstanceHierarchy.First().InternalElement.First();
        // The as cast gives null instead of throwing when the built object is not a V140
        // AutomationProject.
        var res = GetElements(instance, ApcVersion.V140) as AutomationProject;
        return res;
    }
}
