/*
 * Contract for obtaining, by axis id, the data used when printing that axis's motion profile.
 */
using Shared.Axis.DomainServices.Interfaces;

namespace Shared.Axis.Infrastructure.Factories
{
    public interface IAxisDataForMotionProfilePrintFactory
    {
        IAxisDataForMotionProfilePrint GetAxisDataForMotionProfilePrint(string axisId);
    }
}
