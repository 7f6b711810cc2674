/*
 * Routes filter requests to a factory picked by the device type string given at construction. Each
 * call builds a fresh factory through GetFactory and forwards the definition, with or without a
 * value. The five 3RW types share FiltersSoftStarter3Rw, which also receives the type itself. Any
 * unlisted type, null included, gets NullFilterFactory.
 */
using Cyravex.Shared.Units;

namespace Cyravex.Product.Dalrilin.Configurator.Data.DeviceTypeSpecific
{
    internal class SpecificFilters
    {
        private readonly string _deviceType;


        public SpecificFilters(string deviceType)
        {
            _deviceType = deviceType;
        }

        private ISpecificFilterFactory GetFactory()
        {
            // Matching is exact and case-sensitive, so "3rw30" falls to the default case.
            switch (_deviceType)
            {
                case "MotorStarterProtector":
                    return new FiltersMotorStarterProtector();

                case "ElectronicOverloadRelay":
                    return new FiltersElectronicOverloadRelay();

                case "ThermalOverloadRelay":
                    return new FiltersThermalOverloadRelay();

                case "Contactor":
                    return new FiltersContactor();

                case "LoadFeeder":
                    return new FiltersLoadFeeder();

                case "3RW30":
                case "3RW40":
                case "3RW50":
                case "3RW52":
                case "3RW55":
                    return new FiltersSoftStarter3Rw(_deviceType);

                default:
                    return new NullFilterFactory();

            }
        }

        public FilterImplementation GetFilterImplementation(FilterDefinition definition, ValueWithUnit value)
        {
            return GetFactory().GetImplementation(definition, value);
        }

        public FilterImplementation GetFilterImplementation(FilterDefinition definition)
        {
            return GetFactory().GetImplementation(definition);
        }
    }
}
