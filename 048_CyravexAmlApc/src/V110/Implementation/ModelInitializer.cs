/*
 * Reads the V110 project back out of a loaded CAEX document.
 */
using Cyravex.Aml.Apc.Common;
using Cyravex.Aml.Common.Schema;
using System.Linq;

namespace Cyravex.Aml.Apc.V110.Implementation
{
    internal class ModelInitializer : ModelInitializerBase, IModelInitializer
    {
        private readonly CAEXFile _document;

        public ModelInitializer(CAEXFile document) => _document = document;

        public IAutomationProjectTree GetAutomationProject()
        {
            // Only the first instance hierarchy and its first element are used. First throws
            // InvalidOperationException if either is empty, and the as-cast gives null when
            // GetElements returns something other than an AutomationProject.
            var hierarchy = _document.InstanceHierarchy.First();
            var internalElement = hierarchy.InternalElement.First();
            var project = GetElements(internalElement, ApcVersion.V110) as AutomationProject;
            return project;
        }
    }
}
