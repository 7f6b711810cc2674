/*
 * A warning rule checks that two paired motor devices carry the same set of order numbers. Derived
 * classes produce the device pairs to compare and the motors that no longer need the check. When
 * fires if either set is non-empty. Then compares each pair's article order numbers and writes the
 * same Warning or Ok result to both devices. Afterwards it resets every no-longer-needed motor to
 * Ok.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Desktop.Motor.PlugIn.Types;
using Cyravex.Plugin;
using Shared.Common.DomainModel;

namespace Desktop.Axis.Infrastructure.Rules.LoadDistribution;

public abstract class LoadDistributionMotorEqualOrderNumberRule : IGraphTriggeredRule
{
    public abstract Guid RuleId { get; }
    public abstract string Name { get; }

    public abstract string TitleTextId { get; }
    public abstract string MessageTextId { get; }

    public bool When(GraphChangeSet? changeSet)
    {
        if (changeSet is null)
        {
            return false;
        }

        return GetAffectedDevices(changeSet).Any() || GetNoLongerNecessaryMotors(changeSet).Any();
    }

    protected abstract IEnumerable<(IReadOnlyDevice? devOnAxis1, IReadOnlyDevice? devOnAxis2)> GetAffectedDevices(GraphChangeSet changeSet);

    protected abstract IEnumerable<IReadOnlyDevice> GetNoLongerNecessaryMotors(GraphChangeSet changeSet);

    public void Then(IStatusCalculationService statusCalculationService, IReadOnlyGraph graph, GraphChangeSet changeSet)
    {
        foreach (var (devOnAxis1, devOnAxis2) in GetAffectedDevices(changeSet))
        {
            // A pair with no device on either axis has nothing to compare or mark.
            if (devOnAxis1 == null && devOnAxis2 == null)
            {
                continue;
            }

            // A missing device contributes an empty sequence, so a motor facing no motor is
            // compared against nothing.
            var firstAxisOrderNumbers = devOnAxis1?.GetAllArticles().Select(x => x.Mlfb) ?? [];
            var followingAxisOrderNumber = devOnAxis2?.GetAllArticles().Select(x => x.Mlfb) ?? [];

            // Ok is the default and carries empty texts; it is replaced only when the order
            // numbers differ.
            var result = new TstCalculationResult(
                name: string.Empty,
                message: string.Empty,
                result: CalculationResultType.Ok);

            // SequenceEqualsSafeOrderNoMatters decides equality; a mismatch turns the shared
            // result into a Warning.
            if (!firstAxisOrderNumbers.SequenceEqualsSafeOrderNoMatters(followingAxisOrderNumber))
            {
                result = new TstCalculationResult(
                    name: TitleTextId,
                    message: MessageTextId,
                    result: CalculationResultType.Warning);
            }

            // Without a service, the pairs are still enumerated and compared, but nothing is
            // written.
            if (statusCalculationService is null)
            {
                continue;
            }

            if (devOnAxis1 is not null)
            {
                statusCalculationService.UpdateResult(devOnAxis1, RuleId, result);
            }

            if (devOnAxis2 is not null)
            {
                statusCalculationService.UpdateResult(devOnAxis2, RuleId, result);
            }
        }

        if (statusCalculationService is null)
        {
            return;
        }

        foreach (var noLongerNecessaryMotor in GetNoLongerNecessaryMotors(changeSet))
        {
            // This Ok keeps the title and message ids, unlike the Ok built for matching pairs, and
            // clears any Warning left on the motor.
            var okResult = new TstCalculationResult(TitleTextId, MessageTextId, CalculationResultType.Ok);
            statusCalculationService.UpdateResult(noLongerNecessaryMotor, RuleId, okResult);
        }
    }

    protected static IReadOnlyDevice? GetMotorDeviceFromGroup(IReadOnlyGroup? group)
    {
        if (group is null)
        {
            return null;
        }

        // Takes the first device that is either a rotary motor or a drive system; any further
        // matching devices in the group are ignored.
        return group.GetDevices().FirstOrDefault(device => device.DeviceType.DeviceTypeId == RotaryMotorDeviceType.SizerDeviceTypeId.ToString()
                                                           || device.DeviceType.DeviceTypeId == DriveSystemDeviceType.SizerDeviceTypeId.ToString());
    }
}
