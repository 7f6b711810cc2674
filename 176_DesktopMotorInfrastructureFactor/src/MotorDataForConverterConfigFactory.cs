/*
 * Chooses the converter-configuration motor data for one axis by motor kind. The order of checks
 * is linear, then alien, then rotary catalogue motor. The branches need different inputs: linear
 * needs nothing from the axis, alien needs feature info derived from the alien motor, and rotary
 * needs the database adapter and the selected base type id.
 */
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Converter.DomainServices.Interfaces.Common;
using Shared.Converter.Infrastructure.Factories.Interfaces;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.DomainServices.Interfaces.Database;
using Shared.Motor.DomainServices;
using Shared.Motor.DomainServices.IMotorDomainServicesImplementation.ConverterConfig;
using Shared.Motor.Infrastructure.Adapter.Interfaces;
using Shared.Motor.Infrastructure.Adapter.Interfaces.Alien;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.Motor.Infrastructure.Factories
{
    public class MotorDataForConverterConfigFactory : IMotorDataForConverterConfigFactory
    {
        private readonly IReadOnlyProject _project;
        private readonly IDBAdapterForMotors _dbAdapterForMotors;

        public MotorDataForConverterConfigFactory(IReadOnlyProject project, IDBAdapterForMotors dbAdapterForMotors)
        {
            _project = project;
            _dbAdapterForMotors = dbAdapterForMotors;
        }

        public IMotorDataForConverterConfig GetMotorDataForConverterConfig(string axisId)
        {
            IReadOnlyAxis readOnlyAxis = _project.GetAxis(axisId);

            if (readOnlyAxis == null)
            {
                // An unknown axis id gives null rather than an exception, so callers must handle a
                // null result.
                return null;
            }
            else if (readOnlyAxis.IsAxis4LinearMotor())
            {
                return CreateLinear();
            }
            else if (readOnlyAxis.IsAxisWithAlienMotor())
            {
                return CreateAlien(readOnlyAxis);
            }
            else
            {
                return CreateRotary(readOnlyAxis);
            }
        }

        private IMotorDataForConverterConfig CreateLinear()
        {
            return new Shared.Motor.DomainServices.IMotorDomainServicesImplementation.ConverterConfig.LinearMotorDataForConverterConfig();
        }

        private IMotorDataForConverterConfig CreateAlien(IReadOnlyAxis readOnlyAxis)
        {
            // AlienServiceInputFactory.GetActiveFeatureInfo receives the alien motor exactly as
            // the axis returns it.
            return new AlienMotorDataForConverterConfig(Desktop.Motor.Infrastructure.Factories.ServiceInputFactories.AlienServiceInputFactory.GetActiveFeatureInfo(readOnlyAxis.GetAlienMotor()));
        }

        private IMotorDataForConverterConfig CreateRotary(IReadOnlyAxis readOnlyAxis)
        {
            IReadOnlyMotor readOnlyMotor = readOnlyAxis?.GetMotor();
            // With no motor selected, both null-conditionals yield null, and that null id is
            // passed on unchanged.
            MotorProductDataId motorProductDataId = readOnlyMotor?.GetSelectedBaseTypeDataId();

            return new MotorDataForConverterConfig(_dbAdapterForMotors, motorProductDataId);
        }
    }
}
