/*
 * Flags vertically installed devices that contain motor starter modules but carry no
 * "AdditionalMounting" accessory on the device itself. It can correct the finding by attaching an
 * "8WA1805" accessory to that device. The violation lists the device as its only involved object,
 * and Correct reads the device back from there. So the check and the fix both work at device level
 * rather than per module.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.Rules;
using Cyravex.Rule;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;

namespace Cyravex.SelectionTool.Business.Rules.Base;

public class BaseMotorstarterVerticalInstallationRule : BaseDeviceRule, IRuleConstraintViolationCorrection, IAcknowledgeableRule
{
    public BaseMotorstarterVerticalInstallationRule()
    {
        RuleType = "Info";
    }

    public bool Correct(RuleConstraintViolation violation)
    {
        // A null violation is treated as a hard failure and throws, instead of reporting false.
        if (violation is null)
            throw new Exception("violation is null");

        var solutionGraph = FactLocator.ResolveGlobal<ISolutionGraph>();

        // Get device associated with the current violation
        if (violation.InvolvedObjects.FirstOrDefault() is not Device device)
            return false;

        // Add additional mounting
        var accessory = SolutionFactory.CreateAccessory("8WA1805");
        solutionGraph.AddAccessory(device, accessory);

        return true;
    }

    protected override void OnDeviceSelected(Device device)
    {
        // If device is not installed vertical, do nothing.
        if (!IsInstalledVertically(device))
            return;

        // Both conditions must hold: at least one motor starter module, and no mounting accessory
        // on the device yet.
        if (NeedsAdditionalMounting(SolutionGraph, device))
        {
            ConstraintViolations.Add(new RuleConstraintViolation
                                     {
                                         Object   = device,
                                         Rule     = this,
                                         InvolvedObjects = new object[] { device },
                                     });
        }
    }

    private bool NeedsAdditionalMounting(ISolutionGraph deviceGraph, Device device)
    {
        var modules = GetMotorStarterModules(deviceGraph, device);

        var alreadyAdditionalMounting = DeviceHasAlreadyAdditionalMounting(deviceGraph, device);

        return modules.Any() && !alreadyAdditionalMounting;
    }

    private bool DeviceHasAlreadyAdditionalMounting(ISolutionGraph solutionGraph, Device device)
    {
        return solutionGraph.GetAccessories(device).Any(accessory => ProductService.IsMemberOfArticleGroup(accessory.Mlfb, "AdditionalMounting"));
    }

    private IEnumerable<Module> GetMotorStarterModules(ISolutionGraph deviceGraph, Device device)
    {
        return device.GetArticlesAllWithOrderOnly<Module>(deviceGraph)
                     .Where(m => ProductService.IsMemberOfArticleGroup(m.Mlfb, "MotorStarter"));
    }

    private static bool IsInstalledVertically(Device device)
    {
        // Only the exact lowercase string "vertical" matches. A null device, a missing property or
        // a non-string value returns false.
        if (device?["InstallationPosition"] is not string installation)
            return false;

        if (String.IsNullOrEmpty(installation))
            return false;

        return installation == "vertical";
    }
}
