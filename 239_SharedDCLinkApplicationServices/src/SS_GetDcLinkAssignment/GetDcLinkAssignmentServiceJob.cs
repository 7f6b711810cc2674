/*
 * Execute builds a DC link assignment result from the input's dimension spec provider. It copies
 * the provider's supply system, line voltage, fluctuation flag and line module type, and adds the
 * DC link voltage, minimum undervoltage and cooling method that the provider calculates. The
 * input's validation result and a cloned array of its assigned axes complete the result.
 */
using System.Linq;
using System.Threading;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.Progress;
using Shared.Common.ApplicationServices.Commons.ServiceBaseEx;
using Shared.Common.DomainModel;

namespace Shared.DCLink.ApplicationServices.SS_GetDcLinkAssignment;

public sealed class GetDcLinkAssignmentServiceJob : ServiceJobExBase<GetDcLinkAssignmentInput, GetDcLinkAssignmentResult>
{
    public GetDcLinkAssignmentServiceJob(IServiceInfrastructure serviceInfrastructure) : base(serviceInfrastructure)
    {
    }

    public override GetDcLinkAssignmentResult Execute(
        GetDcLinkAssignmentInput input,
        CancelableProgress<int> progress,
        CancellationToken cancelToken)
    {
        // A null input or a null provider gives a default result instead of an exception, and
        // nothing from the input is copied into it.
        if (input?.DimSpecProvider == null)
        {
            return new GetDcLinkAssignmentResult();
        }

        var dcLinkVoltage = input.DimSpecProvider.CalculateDcLinkVoltage();
        var calculatedMinUnderVoltage = input.DimSpecProvider.CalculateMinUnderVoltage();
        var coolingMethod = input.DimSpecProvider.GetCoolingMethod();

        // If CloneEnumerable returns null, the ?. leaves AssignedAxes null instead of throwing.
        var result = new GetDcLinkAssignmentResult
        {
            SupplySystem = input.DimSpecProvider.SupplySystem,
            LineVoltage = input.DimSpecProvider.LineVoltage,
            DcLinkVoltage = dcLinkVoltage,
            CalculatedMinUndervoltage = calculatedMinUnderVoltage,
            FluctuationEnabled = input.DimSpecProvider.ShortTermFluctuationEnabled,
            CoolingMethod = coolingMethod,
            LineModuleType = input.DimSpecProvider.LineModuleType,
            ValidationResult = input.ValidationResult,
            AssignedAxes = input.AssignedAxes.CloneEnumerable()?.ToArray(),
        };

        return result;
    }
}
