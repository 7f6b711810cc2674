/*
 * Builds motion-profile motor data for one axis, choosing linear, alien or rotary catalogue data
 * in that order. The rotary path reads portfolio settings, geared dimensioning specs and the
 * supply system through a ServiceInputReaderFromAdapter. It bundles them with the configuration
 * consequences into a MotorDataContext. The linear path takes its product id, dim specs and
 * consequences straight from the motor. The alien path passes only whether an article is set. All
 * non-alien results also receive a converter data provider looked up by axis id.
 */
using Desktop.Motor.Infrastructure.Factories.ServiceInputFactories;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Commons.ConfigurationEngine;
using Shared.Common.DomainServices.Interfaces.Database;
using Shared.Common.Infrastructure.Commons;
using Shared.Load.DomainServices.Interfaces;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.DomainServices;
using Shared.Motor.DomainServices.IMotorDomainServicesImplementation;
using Shared.Motor.DomainServices.Interfaces.Database;
using Shared.Motor.Infrastructure.Adapter.Interfaces;
using Shared.Motor.Infrastructure.Adapter.Interfaces.Alien;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Desktop.Load.Infrastructure.Factories.Interfaces;
using System;
using System.Collections.Generic;

namespace Desktop.Motor.Infrastructure.Factories
{
    public class MotorDataForMotionProfileFactory : IMotorDataForMotionProfileFactory
    {
        private IReadOnlyProject Project { get; }

        private IDBAdapterForMotors DbAdapterForMotors { get; }

        private IDBAdapterForLinearMotors DbAdapterForLinearMotors { get; }

        private IConverterDataProviderFactory ConverterDataProviderFactory { get; }

        public MotorDataForMotionProfileFactory(
            IReadOnlyProject project,
            IDBAdapterForMotors dbAdapterForMotors,
            IDBAdapterForLinearMotors dbAdapterForLinearMotors,
            IConverterDataProviderFactory converterDataProviderFactory)
        {
            Project = project;
            DbAdapterForMotors = dbAdapterForMotors;
            DbAdapterForLinearMotors = dbAdapterForLinearMotors;
            ConverterDataProviderFactory = converterDataProviderFactory;
        }

        /// <summary>
        /// An unknown axis id reaches CreateMotorDataInternal as null and throws
        /// ArgumentNullException there. This differs from factories that return null for an unknown
        /// id.
        /// </summary>
        public IMotorDataForMotionProfile CreateMotorData(string axisId)
        {
            return CreateMotorDataInternal(Project.GetAxis(axisId));
        }

        private IMotorDataForMotionProfile CreateMotorDataInternal(IReadOnlyAxis axis)
        {
            if (axis == null)
            {
                throw new ArgumentNullException(nameof(axis));
            }

            if (axis.IsAxis4LinearMotor())
            {
                return CreateLinearMotorData(axis);
            }

            if (axis.IsAxisWithAlienMotor())
            {
                return CreateAlienMotorData(axis);
            }

            ServiceInputReaderFromAdapter inputReader = new ServiceInputReaderFromAdapter(axis, axis.GetMotor());
            MotorPortfolioSelectionSettings portfolioSettings = inputReader.ReadMotorPortfolioSettings();
            IReadOnlyMotor readOnlyMotor = axis.GetMotor();
            MotorProductDataId motorProductDataId = readOnlyMotor?.GetSelectedBaseTypeDataId();
            // A missing motor counts as not geared.
            bool isGeared = readOnlyMotor?.IsGearedMotor() ?? false;
            GearedDimensioningSpecifications gearedDimensioningSpecifications = inputReader.ReadGearedDimensioningSpecifications();
            GearedSpecificDimSpecs gearedSpecificDimSpecs = null;

            // The geared-specific specs, and with them the mounting position, are used only for
            // geared motors. Otherwise the mounting position passed to the context is null.
            if (isGeared)
            {
                gearedSpecificDimSpecs = gearedDimensioningSpecifications?.GearedSpecificDimSpecs;
            }

            // The cast binds before ??, so a missing motor or null consequences become an empty
            // dictionary. Consequences of any other runtime type make the cast throw
            // InvalidCastException.
            IDictionary<string, object> consequences = (Dictionary<string, object>)readOnlyMotor?.GetConfigurationConsequences() ?? new Dictionary<string, object>();
            StandardSupplySystem standardSupplySystem = inputReader.ReadStandardSupplySystem();
            // Missing dimensioning specs pass null motor dim specs through the null-conditional.
            MotorDataContext context = new MotorDataContext(gearedDimensioningSpecifications?.MotorDimSpecs, gearedSpecificDimSpecs?.MountingPosition, portfolioSettings, consequences, isGeared, standardSupplySystem);

            return new MotorDataForMotionProfile(
                DbAdapterForMotors,
                ConverterDataProviderFactory.GetConverterDataProvider(axis.Id),
                motorProductDataId,
                context,
                readOnlyMotor?.GetSumOfMotorInertia());
        }

        private IMotorDataForMotionProfile CreateLinearMotorData(IReadOnlyAxis axis)
        {
            if (axis is null)
            {
                throw new ArgumentNullException(nameof(axis));
            }

            IReadOnlyMotor readOnlyMotor = axis.GetMotor();

            Shared.Motor.DomainModel.LinearMotor.LinearMotorProductDataId linearMotorProductDataId = readOnlyMotor?.GetSelectedLinearBaseTypeDataId();
            Shared.Motor.DomainModel.LinearMotor.LinearMotorDimSpecs dimSpecs = readOnlyMotor?.GetLinearMotorDimSpecs();
            // Unlike the rotary path, there is no empty-dictionary fallback here. A missing motor
            // passes null into ConfigurationEngineInput.
            ConfigurationEngineInput configurationEngineInput = new ConfigurationEngineInput((Dictionary<string, object>)readOnlyMotor?.GetConfigurationConsequences());

            return new LinearMotorDataForMotionProfile(
                DbAdapterForLinearMotors,
                ConverterDataProviderFactory.GetConverterDataProvider(axis.Id),
                linearMotorProductDataId,
                dimSpecs,
                readOnlyMotor?.GetSumOfMotorInertia(),
                configurationEngineInput.Consequences);
        }

        private IMotorDataForMotionProfile CreateAlienMotorData(IReadOnlyAxis axis)
        {
            if (axis == null)
            {
                throw new ArgumentNullException(nameof(axis));
            }

            IReadOnlyAlienMotor alienMotor = axis.GetAlienMotor();

            // The flag is true only when an alien motor exists and returns an article. The second
            // argument is always null in this path.
            return new AlienMotorDataForMotionProfile(alienMotor?.GetArticle() != null, null);
        }
    }
}
