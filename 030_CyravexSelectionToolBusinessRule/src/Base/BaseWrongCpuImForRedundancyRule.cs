/*
 * Error rule checking that a device's redundancy setting agrees with the redundant or highly
 * available modules plugged in its racks. OnDeviceSelected skips devices without any interface
 * module or CPU, reads the redundancy property (Redundancy for ET200_SP,
 * HighAvailabilityAndRedundancy otherwise) and asks IsAllowedModule whether any IM, CPU or power
 * module is in the Redundant or HighlyAvailable group. A violation is added when redundancy is off
 * but such a module is present, or when it is on and none is present; AddConstraintViolation then
 * retracts the device.
 */
using System.Linq;
using Cyravex.Business;
using Cyravex.Business.Model;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Graph;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.Base;

/// <summary>
/// REGEL: ET200SP-Gerät-Rule-28: V2020.05.19
/// Prüft, ob im Gerät nur redundante Im- und Cpu-Module verbaut sind, wenn die Redundanz eingeschaltet ist.
/// </summary>
public class BaseWrongCpuImForRedundancyRule : PureBaseDeviceRule
{
    /// <summary>
    /// The constructor is protected, so the rule only runs through a derived class.
    /// </summary>
    protected BaseWrongCpuImForRedundancyRule()
    {
        RuleType = RuleTypes.Error;
    }

    protected override void OnDeviceSelected(Device device)
    {
        if (null == device)
        {
            return;
        }

        if (!device
                .GetArticlesAllPluggedInRacks<Module>(SolutionGraph)
                .Any(IsImOrCpu))
        {
            return;
        }

        // Example: redundancy off with a Redundant CPU plugged gives a violation; redundancy on
        // with only ordinary IM and CPU modules also gives one.
        if (!IsHighAvailableOrRedundant(device))
        {
            if(IsAllowedModule(device))
            {
                AddConstraintViolation(device);
            }
        }
        else
        {
            if (!IsAllowedModule(device))
            {
                AddConstraintViolation(device);
            }
        }
    }

    protected static bool IsHighAvailableOrRedundant(Device device) =>
        (device.DeviceTypeId == "ET200_SP") ? device.GetProperty("Redundancy").IsTruthy() :
        device.GetProperty("HighAvailabilityAndRedundancy").IsTruthy();

    /// <summary>
    /// One matching module is enough; a power module only counts here if it is itself in the
    /// Redundant or HighlyAvailable group.
    /// </summary>
    protected bool IsAllowedModule(Device device)
    {
        return device
            .GetArticlesAllPluggedInRacks<Module>(SolutionGraph)
            .Any(m => IsImOrCpuOrPM(m) &&
                      IsHighAvailableOrRedundantModule(m));
    }

    private bool IsHighAvailableOrRedundantModule(IArticle m)
    {
        return ProductService.IsMemberOfArticleGroup(m.Mlfb, "Redundant") ||
               ProductService.IsMemberOfArticleGroup(m.Mlfb, "HighlyAvailable");
    }

    protected bool IsImOrCpu(IArticle m)
    {
        return ProductService.IsMemberOfArticleGroup(m.Mlfb, "Interfacemodule") ||
               ProductService.IsMemberOfArticleGroup(m.Mlfb, "Cpu");
    }

    protected bool IsImOrCpuOrPM(IArticle m)
    {
        return IsImOrCpu(m) || ProductService.IsMemberOfArticleGroup(m.Mlfb, "Powermodule");
    }
    
    /// <summary>
    /// Unlike the test in IsAllowedModule, any power module passes here regardless of its
    /// redundancy groups.
    /// </summary>
    protected bool IsHighAvailableOrRedundantPermittedModule(IArticle m)
    {
        return IsHighAvailableOrRedundantModule(m) ||
               ProductService.IsMemberOfArticleGroup(m.Mlfb, "Powermodule");
    }

    protected void AddConstraintViolation(Device device)
    {
        ConstraintViolations.Add(new RuleConstraintViolation
        {
            Object = device,
            Rule = this,
            InvolvedObjects = new object[] {}
        });
        FactLocator.Retract(device);
    }
}
