/*
 * Reads the automation project from a V130 CAEX document. The first internal element of the first
 * instance hierarchy goes through the base GetElements and is cast to AutomationProject.
 */
using System.Linq;
using Cyravex.Aml.Apc.Common;
using Cyravex.Aml.Common.Schema;

namespace Cyravex.Aml.Apc.V130.Implementation;

internal class ModelInitializer : ModelInitializerBase, IModelInitializer
{
    private readonly CAEXFile _document;

    public ModelInitializer(CAEXFile document)
    {
        _document = document;
    }

    public IAutomationProjectTree GetAutomationProject()
    {
        // First throws if there is no instance hierarchy or it has no internal elements.
        var elements =
            _document.InstanceHierarchy
                .First()
                .InternalElement.First();

        // The as operator yields null when the converted element is not an AutomationProject.
        return GetElements(elements, ApcVersion.V130) as AutomationProject;
    }
}
