/*
 * Checks each device that the rule's device iteration admits (IPC device types plus the FieldPgM4
 * and FieldPgM5 type ids) for a "DeviceTypeSubstitute" property. If the property is set, it adds
 * an informational constraint violation whose message text id names the substitution. When applies
 * the base condition first and only then iterates. OnDeviceSelected handles one device and adds at
 * most one violation for it.
 */
using System;
using Cyravex.Business.Rules;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.ValueObjects;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.Ipc;

namespace Cyravex.SelectionTool.Product.Modules.IpcConfigurator.Core.Rules;

internal class FieldPgWasSubstituteRule : BaseDeviceRuleIpc, IAcknowledgeableRule
{
    /// <summary>
    /// RuleType is set on each instance, so every instance of this rule is reported as
    /// informational.
    /// </summary>
    public FieldPgWasSubstituteRule() => RuleType = "Info";

    /// <summary>
    /// These are the message text ids placed in a violation's InvolvedObjects, one for each known
    /// substitution value.
    /// </summary>
    public const string FieldPgM4SubstituteReason = "Ipc.Substitute.M4";
    public const string FieldPgM5SubstituteReason = "Ipc.Substitute.M5";

    protected override void OnDeviceSelected(Device device)
    {
        // The null-conditional makes a missing property give null, which the next check treats
        // like an empty string, so no violation is added.
        var substituteReason = device.GetProperty("DeviceTypeSubstitute")?.ToString();

        if (string.IsNullOrEmpty(substituteReason))
        {
            return;
        }

        // The TextId starts as a message type with no Id, and a case below fills the Id through a
        // with-expression.
        var substituteReasonTextId = new TextId(TextTypes.Message);

        switch (substituteReason)
        {
            case "FieldPgM4Substitution":
            {
                substituteReasonTextId = substituteReasonTextId with { Id = FieldPgM4SubstituteReason };

                break;
            }
            case "FieldPgM5Substitution":
            {
                substituteReasonTextId = substituteReasonTextId with { Id = FieldPgM5SubstituteReason };

                break;
            }
            default:
            {
                // Any other non-empty value throws instead of being skipped. For example,
                // "FieldPgM6Substitution" raises ArgumentOutOfRangeException with the value in its
                // message.
                throw new ArgumentOutOfRangeException(nameof(substituteReason), substituteReason, $"Unknown substitute reason. (value:'{substituteReason}')");
            }
        }

        // The violation carries the device as its Object and the chosen TextId as its single
        // involved object.
        ConstraintViolations.Add(new RuleConstraintViolation
        {
            Object = device,
            Rule = this,
            InvolvedObjects = new object[]
            {
                substituteReasonTextId
            }
        });
    }

    public override bool When()
    {
        if (!base.When())
        {
            return false;
        }

        // The two FieldPg ids are compared exactly and case-sensitively. All other devices must be
        // IPC types according to ProductService.
        return IterateDevices(d => ProductService.IsIpcDeviceType(d.DeviceTypeId) || (d.DeviceTypeId == "FieldPgM4") || (d.DeviceTypeId == "FieldPgM5"));
    }
}
