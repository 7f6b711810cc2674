using Shared.Common.DomainModel.Commons;
using Shared.Load.DomainModel;
using Shared.Load.DomainServices.Interfaces;
using Shared.Load.DomainServices.Interfaces.DomainClasses;

namespace Desktop.Load.Infrastructure.Factories.Interfaces
{
    /// <summary>
    /// Mechanical system data of one axis (model type, torque shape, data provider for dimensioning).
    /// </summary>
    public interface IMechanicalSystemDataFactory
    {
        ModelType GetMechanicalSystemModelType(string axisId);

        bool IsTorqueSinusoidal(string axisId);

        IMechanicalSystemDataProvider GetMechanicalSystemDataProvider(string axisId, LoadDistribution loadDistribution);
    }

    public interface IMechanicalSystemForMotionProfilePrintFactory
    {
        MechanicalSystemForMotionProfilePrint GetMechanicalSystemForMotionProfilePrint(string axisId);
    }
}
