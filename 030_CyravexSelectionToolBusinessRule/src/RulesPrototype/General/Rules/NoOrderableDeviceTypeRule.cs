/*
 * Yields one result carrying the device type id when the device is marked deprecated, and nothing
 * otherwise.
 */
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General.GeneralDevice;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.General.Rules
{
    internal class NoOrderableDeviceTypeRule<T> : IRule<T>
        where T : IGeneralDevice
    {
        public IEnumerable<IResult> Execute(T input)
        {
            if (input.IsDeprecated)
            {
                yield return new NoOrderableDeviceTypeResult(input, input.DeviceTypeId);
            }
        }
    }
}
