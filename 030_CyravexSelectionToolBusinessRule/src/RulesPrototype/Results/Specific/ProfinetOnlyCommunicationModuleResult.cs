/*
 * Reports that a module, identified by its order number string, supports only Profinet
 * communication on the associated device.
 */
using Cyravex.Business.SelectionTool.RulePrototype;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific
{
    internal sealed class ProfinetOnlyCommunicationModuleResult : IResult
    {
        public ProfinetOnlyCommunicationModuleResult(IBusinessObject device, string moduleMlfb)
        {
            _device = device;
            _moduleMlfb = moduleMlfb;
        }

        public IBusinessObject AssociatedObject
        {
            get => _device;
        }

        public string ModuleMlfb
        {
            get => _moduleMlfb;
        }
        /// <summary>
        /// Not readonly, but assigned only in the constructor and exposed through getters alone, so
        /// the values do not change afterwards.
        /// </summary>
        private IBusinessObject _device;
        private string _moduleMlfb;
    }
}
