/*
 * Checks axes against DC link product rules and groups each axis with its connected partner axis,
 * running as a job of the shared service base. Axes are first ordered by converter rated power,
 * then each axis with converter data is checked by ProductRuleValidationForDcLink, and its
 * refreshed information is queued in a local cache. The per-axis rule states are folded into one
 * overall validation result. The cache is then drained to form single-axis or paired-axis groups,
 * which are returned together with that result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.Progress;
using Shared.Common.ApplicationServices.Commons.TaskScheduling;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.DCLink.ApplicationServices.Helpers;
using Shared.DCLink.ApplicationServices.VS_ValidateDcLinkAssignment;
using Shared.DCLink.DomainModel;
using Shared.DCLink.DomainServices.Interfaces;

namespace Shared.DCLink.ApplicationServices.VS_ValidateDCLink;

/// <summary>
/// Service to check the compatibility of axes regarding DCLink. Tests performed regard to Axis, FreqConv, DCLink.
/// Product rules common for all axes are calculated firstly, then the list of axes is being sorted by rated power
/// of inverters in descending order, they have to be thus tested for automatic assignment of axes to a DC Link.
/// </summary>
public class VS_ValidateDcLinkAssignment :
    ServiceBase<ValidateDcLinkAssignmentInput, ValidateDcLinkAssignmentResult>,
    IVS_ValidateDcLinkAssignment
{
    /// <summary>
    /// Handed to the base service together with normal task priority.
    /// </summary>
    private const int MaxRequestTableSize = 25;
    
    public VS_ValidateDcLinkAssignment(IServiceInfrastructure serviceInfrastructure) : base(
        serviceInfrastructure,
        TaskPriority.Normal,
        MaxRequestTableSize)
    {
    }

    protected override ValidateDcLinkAssignmentResult JobFunction(ValidateDcLinkAssignmentInput input,
        CancelableProgress<int> progress, CancellationToken cancelToken)
    {
        List<ConnectedAxes> assignedAxes = new List<ConnectedAxes>();
        ValidationResult validationResult = ValidationResult.Ok;

        if (InputDataIsValid(input))
        {
            var converterData = input.FreqConvDataForDclink;
            // Axes are ordered by the rated power of their converter, highest first. Axes with no
            // converter entry have null power, sort last and are skipped in the loop below.
            var orderedList = input.AxisInformationList.OrderByDescending(x => converterData.GetValueOrDefault(x.Id)?.GetRatedPowerOfSelectedConverter());
            // Counts converter entries whose limitation is not 0 and whose key matches a listed
            // axis id; a null limitation also counts, since null != 0. For example, matching
            // entries with limits null, 0 and 4 give 2. This one count is used as the axis count
            // for every axis checked below.
            int numberOfAssignedAxes = converterData.Count(x =>
                x.Value.GetConverterDataForProductRuleValidation().DcLinkAssignmentLimitation != 0
                && orderedList.Any(y => string.Equals(y.Id, x.Key)));
            List<(AxisInformation axisInformation, string connectedAxisId, LineModule lineModuleType)>
                cacheConnectedAxisInformation = new List<(AxisInformation, string, LineModule)>();
            // Ids of axes flagged as under a DC link group. An axis passes the connected-axis rule
            // only if it has no partner or its partner's id is in this set.
            var configuredConnectedAxisIds = orderedList
                .Where(x => x.IsUnderDcLinkGroup)
                .Select(x => x.Id)
                .ToHashSet();
            
            foreach (var axisInfo in orderedList)
            {
                // Checked once per axis, so a cancelled job stops between axes by throwing.
                cancelToken.ThrowIfCancellationRequested();
                // Axes without a converter entry get no rule check and never reach the cache, so
                // they are left out of the returned groups.
                if (!converterData.TryGetValue(axisInfo.Id, out var freqConvInfo))
                {
                    continue;
                }
                var axisCompResult = ProductRuleValidationForDcLink.ValidateAxisToDcLink(axisInfo,
                    freqConvInfo.GetConverterDataForProductRuleValidation(), input.DcLinkInformationForInput, numberOfAssignedAxes, false,
                    string.IsNullOrEmpty(axisInfo.ConnectedAxisId) || configuredConnectedAxisIds.Contains(axisInfo.ConnectedAxisId));
                var sumState = axisCompResult.Select(x => x.Value).ToList().GetSumState();
                // Starts from Ok and is combined with each axis's own state, so the final result
                // covers every axis that was checked.
                validationResult = new[] { validationResult, sumState }.GetSumState();
                // Converters that do not implement IMotorModuleDataForDcLink are treated as not
                // internal on combi.
                var axisDcKeInfo = DataHelper.RefreshAxisInformation(
                    freqConvInfo.GetRatedPowerOfSelectedConverter(),
                    axisInfo,
                    axisCompResult,
                    (freqConvInfo as IMotorModuleDataForDcLink)?.IsInternalOnCombi()??false);
                cacheConnectedAxisInformation.Add((axisDcKeInfo, axisInfo.ConnectedAxisId, axisInfo.LineModuleType));
            }
            
            
            // Drains the cache from the front. Each pass removes the head and, when it is found,
            // its partner, so a pair becomes one group and is not emitted twice. For example, a
            // cache of A→B, C, B→A yields the groups {A,B} and {C}.
            while (cacheConnectedAxisInformation.Count > 0)
            {
                var axisInformation = cacheConnectedAxisInformation.ElementAt(0).axisInformation;
                var connectedAxisId = cacheConnectedAxisInformation.ElementAt(0).connectedAxisId;
                if (string.IsNullOrEmpty(connectedAxisId))
                {
                    assignedAxes.Add(new ConnectedAxes(new List<AxisInformation> { axisInformation }));
                    cacheConnectedAxisInformation.RemoveAt(0);
                }
                else
                {
                    var connectedAxis = cacheConnectedAxisInformation.FirstOrDefault(x =>
                        string.Equals(x.axisInformation.Id, connectedAxisId));
                    var (connectedAxisInformation, _, _) = connectedAxis;
                    // The partner id is set but is not in the cache, because it had no converter
                    // data or was already grouped, so the axis forms a group on its own.
                    if (connectedAxisInformation == null)
                    {
                        assignedAxes.Add(new ConnectedAxes(new List<AxisInformation> { axisInformation }));
                    }
                    else
                    {
                        assignedAxes.Add(new ConnectedAxes(new List<AxisInformation>
                        {
                            axisInformation,
                            connectedAxis.axisInformation
                        }));
                    }
                    cacheConnectedAxisInformation.Remove(connectedAxis!);
                    cacheConnectedAxisInformation.RemoveAt(0);
                }
            }
        }
        // When the input fails the check, the result holds an empty group list and Ok.
        return new ValidateDcLinkAssignmentResult(assignedAxes, validationResult);
    }
    
    /// <summary>
    /// All three must be present; DcLinkInformationForInput is not checked here.
    /// </summary>
    private bool InputDataIsValid(ValidateDcLinkAssignmentInput assignmentInput) =>
        assignmentInput != null && assignmentInput.AxisInformationList != null &&
        assignmentInput.FreqConvDataForDclink != null;
    
}
