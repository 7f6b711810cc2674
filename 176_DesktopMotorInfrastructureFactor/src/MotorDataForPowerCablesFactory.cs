/*
 * Serves motor data for power-cable dimensioning of one axis. It reuses the MotorDataFactory base
 * and adds nothing but the dispatch by motor kind. Linear is checked first, then alien, and rotary
 * catalogue motors are the fallback. Unlike the DC-link factory, it passes no load distribution
 * and no power calculator, so these results carry neither gantry nor main-sub settings nor ramp-up
 * power data.
 */
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Cable.DomainServices.Interfaces;
using Shared.Cable.Infrastructure.Factories.Interfaces;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Interfaces.Database;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Globalization;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.Curves;
using Shared.Motor.DomainServices;
using Shared.Motor.DomainServices.AlienMotor;
using Shared.Motor.DomainServices.EnvironmentalAdjustments;
using Shared.Motor.DomainServices.GearBoxCalculations;
using Shared.Motor.DomainServices.IMotorDomainServicesImplementation;
using Shared.Motor.DomainServices.Interfaces.Database;
using Shared.Motor.DomainServices.LoadCalculations;
using Shared.Motor.DomainServices.MotorVoltage;
using Shared.Motor.Infrastructure.Adapter.Interfaces.Alien;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.Motor.Infrastructure.Factories
{
    public class MotorDataForPowerCablesFactory : MotorDataFactory, IMotorDataForPowerCablesFactory
    {
        /// <summary>
        /// All seventeen arguments are forwarded unchanged to the base, in the same order the
        /// DC-link factory uses minus the ramp-up calculator factory. The class holds no state of
        /// its own, so every result comes from the inherited _project and the base methods.
        /// </summary>
        public MotorDataForPowerCablesFactory(IReadOnlyProject project,
                                            IDBAdapterForMotors dbAdapterForMotors,
                                            IDBAdapterForLinearMotors dbAdapterForLinearMotors,
                                            IDBAdapterForMotorSeries dbAdapterForMotorSeries,
                                            IMotorCurveDataProvider motorCurveDataProvider,
                                            IDeraterFactoryProvider deraterFactoryProvider,
                                            IRatedPointProvider ratedPointProvider,
                                            ISystemicDataAtGearboxProvider systemicDataAtGearboxProvider,
                                            IConfigInputBuilderFactory configInputBuilderFactory,
                                            ILoadDataProviderForLinearMotorsFactory linearLoadDataProviderFactory,
                                            ILoadDataProviderForRotaryMotorsFactory rotaryLoadDataProviderFactory,
                                            ISizerGlobalization globalization,
                                            IConverterDataProviderFactory converterDataProviderFactory,
                                            IAxisDataForMotorFactory axisDataForMotorFactory,
                                            IConfigurationResultsProviderFactory configurationResultsProviderFactory,
                                            IMotorVoltageDeterminator motorVoltageDeterminator,
                                            IAlienMotorSafetyEncoderChecksFactory alienSafetyEncoderChecksFactory)
            : base(project, dbAdapterForMotors, dbAdapterForLinearMotors, dbAdapterForMotorSeries, motorCurveDataProvider, deraterFactoryProvider, ratedPointProvider, systemicDataAtGearboxProvider, configInputBuilderFactory, linearLoadDataProviderFactory, rotaryLoadDataProviderFactory, globalization, converterDataProviderFactory, axisDataForMotorFactory, configurationResultsProviderFactory, motorVoltageDeterminator, alienSafetyEncoderChecksFactory)
        {
        }

        public IMotorDataForPowerCables GetMotorDataForPowerCables(string axisId)
        {
            // No null check follows, so an axis id unknown to the project fails on the first
            // method call below instead of returning null.
            IReadOnlyAxis readOnlyAxis = _project.GetAxis(axisId);

            // Linear is tested before alien, so an axis that reports both is treated as linear.
            if (readOnlyAxis.IsAxis4LinearMotor())
            {
                // Null is passed as the load distribution, so the base receives no gantry or
                // main-sub settings.
                return GetLinearMotorData(readOnlyAxis, null);
            }
            else if (readOnlyAxis.IsAxisWithAlienMotor())
            {
                return GetAlienMotorData(readOnlyAxis);
            }
            // Rotary axes get neither a load distribution nor a power calculator; both arguments
            // are null.
            return GetRotaryMotorData(readOnlyAxis, null, null);
        }
    }
}
