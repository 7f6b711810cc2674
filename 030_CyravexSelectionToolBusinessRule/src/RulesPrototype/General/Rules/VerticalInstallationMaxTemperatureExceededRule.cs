/*
 * Flags a device that is installed vertically and whose maximum temperature is above 40 °C.
 */
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific;
using Cyravex.Shared.Units;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.General.Rules
{
    internal sealed class VerticalInstallationMaxTemperatureExceededRule<T> : IRule<T>
        where T : IDeviceWithProperties
    {
        private const int MaximumTemperature = 40;

        private readonly ValueWithUnit _maxTemperatureVerticalInstallation =
            ValueWithUnit.Create(MaximumTemperature, Unit.DegreeCentiGrade);

        public IEnumerable<IResult> Execute(T input)
        {
            // The comparison is strictly greater, so a maximum of exactly 40 °C passes. A device
            // that is not vertical never yields a result, whatever its temperature.
            var exceedsMaxTemperatureForVerticalInstallation =
                input.DeviceProperties.MaxTemperature > _maxTemperatureVerticalInstallation;

            if (input.DeviceProperties.IsInstallationPositionVertical && exceedsMaxTemperatureForVerticalInstallation)
            {
                yield return new VerticalInstallationMaxTemperatureExceededResult(input);
            }
        }
    }
}
