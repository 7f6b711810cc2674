/*
 * Reports an interface module that is combined with a bus adapter accessory on a device, keeping
 * all three references.
 */
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific
{
    internal sealed class ImWithBusAdapterResult : IResult
    {
        public IBusinessObject AssociatedObject { get; }
        /// <summary>
        /// Public readonly fields instead of properties; both are assigned only in the constructor.
        /// </summary>
        public readonly IModule InterfaceModule;
        public readonly IAccessory BusAdapter;
        
        public ImWithBusAdapterResult(IBusinessObject associatedObject, IModule interfaceModule, IAccessory busAdapter)
        {
            AssociatedObject = associatedObject;
            InterfaceModule = interfaceModule;
            BusAdapter = busAdapter;
        }
    }
}
