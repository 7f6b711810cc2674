/*
 * Contract for getting the AxisDataForCU of an axis by its id through GetAxisDataForControlUnit.
 */
using Shared.Axis.DomainServices.IAxisDomainServicesImplementation;

namespace Shared.Axis.Infrastructure.Factories
{
    public interface IAxisDataForCuFactory
    {
        AxisDataForCU GetAxisDataForControlUnit(string axisId);
    }
}
