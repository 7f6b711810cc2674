/*
 * Collects motor data for every axis assigned to one DC link, keyed by axis id. It extends
 * MotorDataFactory and relies on the inherited _project, GetAlienMotorData, GetLinearMotorData and
 * GetRotaryMotorData. Its only addition is a ramp-up calculator factory, whose power calculator is
 * supplied for rotary axes. Before dispatching by motor kind, each axis gets a load distribution
 * that carries DC-link defaults for gantry or main-sub setups.
 */
using System.Collections.Generic;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Interfaces.Database;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Globalization;
using Shared.DCLink.DomainServices.Interfaces;
using Shared.DCLink.Infrastructure.Adapter.Interfaces;
using Shared.Load.DomainModel;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.Curves;
using Shared.Motor.DomainModel.ProductData;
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
using Desktop.Common.Infrastructure.Factories.Interfaces;

namespace Desktop.Motor.Infrastructure.Factories
{
    public class MotorDataForDCLinkFactory : MotorDataFactory, IMotorData4DCLinkFactory
    {
        /// <summary>
        /// Kept in this class instead of being passed to the base constructor. It is used only for
        /// rotary axes in GetMotorDataConnectedToDcLink.
        /// </summary>
        public IRampUpCalculatorFactory RampUpCalculatorFactory { get; }

        public MotorDataForDCLinkFactory(IReadOnlyProject project,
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
                                        IRampUpCalculatorFactory rampUpCalculatorFactory,
                                        IConfigurationResultsProviderFactory configurationResultsProviderFactory,
                                        IMotorVoltageDeterminator motorVoltageDeterminator,
                                        IAlienMotorSafetyEncoderChecksFactory alienSafetyEncoderChecksFactory)
            : base(project, dbAdapterForMotors, dbAdapterForLinearMotors, dbAdapterForMotorSeries, motorCurveDataProvider, deraterFactoryProvider, ratedPointProvider, systemicDataAtGearboxProvider, configInputBuilderFactory, linearLoadDataProviderFactory, rotaryLoadDataProviderFactory, globalization, converterDataProviderFactory, axisDataForMotorFactory, configurationResultsProviderFactory, motorVoltageDeterminator, alienSafetyEncoderChecksFactory)
        {
            RampUpCalculatorFactory = rampUpCalculatorFactory;
        }

        /// <summary>
        /// Builds a new dictionary on each call. An id that is assigned twice to the link makes
        /// Dictionary.Add throw ArgumentException.
        /// </summary>
        public Dictionary<string, IMotorData4DcLink> GetMotorDataConnectedToDcLink(string dcLinkId)
        {
            Dictionary<string, IMotorData4DcLink> dictionary = new Dictionary<string, IMotorData4DcLink>();

            // An unknown DC link id, or a link with no assigned axes, falls back to an empty
            // collection and yields an empty dictionary.
            foreach (string axisId in _project.GetDCLinkById(dcLinkId)?.GetAssignedAxes() ?? [])
            {
                // The axis is dereferenced on the next line without a null check, so every
                // assigned id must resolve to an axis.
                Shared.Axis.Infrastructure.Adapter.Interfaces.IReadOnlyAxis axis = _project.GetAxis(axisId);
                // Each setting is either the DC-link default or null. An axis that is neither
                // gantry nor main-sub gets a distribution with both settings null.
                GantrySettings gantrySettings = axis.GetLoadDistributionSettings().IsGantry() ? GantrySettings.DefaultForDcLink : null;
                MainSubSettings mainSubSettings = axis.GetLoadDistributionSettings().IsMainSub() ? MainSubSettings.DefaultForDcLink : null;
                LoadDistribution loadDistribution = new LoadDistribution()
                {
                    GantrySettings = gantrySettings,
                    MainSubSettings = mainSubSettings
                };

                // Alien is tested before linear here. For alien axes the load distribution built
                // above is not used.
                if (axis.IsAxisWithAlienMotor())
                {
                    dictionary.Add(axisId, GetAlienMotorData(axis));
                }
                else if (axis.IsAxis4LinearMotor())
                {
                    dictionary.Add(axisId, GetLinearMotorData(axis, loadDistribution));
                }
                else
                {
                    // A new power calculator is created for each rotary axis from the ramp-up
                    // factory.
                    dictionary.Add(axisId, GetRotaryMotorData(axis, loadDistribution, this.RampUpCalculatorFactory.CreatePowerCalculator(axis)));
                }
            }
            return dictionary;
        }
    }
}
