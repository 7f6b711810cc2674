/*
 * Reads the V100 project tree from a loaded CAEX document, taking the first element of the first
 * instance hierarchy as the project root.
 */
using Cyravex.Aml.Apc.Common;
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Common.Schema;

namespace Cyravex.Aml.Apc.V100.Implementation
{
    internal class ModelInitializer : ModelInitializerBase, IModelInitializer
    {
        private readonly CAEXFile _document;

        public ModelInitializer(CAEXFile document)
        {
            _document = document;
        }

        public IAutomationProjectTree GetAutomationProject()
        {
            // First throws InvalidOperationException when the hierarchy or its element list is
            // empty. A result of another type becomes null through as.
            var ie = _document.InstanceHierarchy.First().InternalElement;
            var apcInternalElement = ie.First();
            return GetElements(apcInternalElement, ApcVersion.V100) as AutomationProject;
        }
    }
}
