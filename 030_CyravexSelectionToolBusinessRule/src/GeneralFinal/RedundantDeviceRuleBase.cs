/*
 * Shared base for redundant-device rules. It provides a network explorer, a calculator for high
 * availability and redundancy, an MRP ring calculator, filtered views of the solution's devices, a
 * Cpu-group check, and a helper that records a device as conforming.
 */
using System;
using Cyravex.Business.Model;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Specific.Controller.S71500;
using Cyravex.Business.SelectionTool.Specific.Network;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.GeneralFinal;

public abstract class RedundantDeviceRuleBase : BaseRule
{
    protected NetworkExplorer NetworkExplorer { get; }

    /// <summary>
    /// A new calculator is created on each access and uses the current ProductService.
    /// </summary>
    protected MrpRingCalculator RingCalculator => new(ProductService);

    protected HighAvailabilityAndRedundancyCalculator Calculator { get; } = new();

    protected RedundantDeviceRuleBase()
    {
        NetworkExplorer = new NetworkExplorer();
    }

    /// <summary>
    /// These sequences are lazy and re-read the solution graph each time they are enumerated.
    /// </summary>
    protected IEnumerable<Device> S71500Devices =>
        DevicesInSolution.Where(IsS71500);

    protected IEnumerable<Device> DevicesInSolution =>
        SolutionGraph.GetIdentifiables<Device>();

    protected IEnumerable<Device> RedundantDevices =>
        S71500Devices
            .Where(d => Calculator.IsHighlyAvailableAndRedundant(d));

    protected bool IsS71500(Device device) =>
        device.DeviceTypeId == "S7_1500";

    /// <summary>
    /// Membership in the Cpu article group is decided by ProductService from the article's Mlfb.
    /// </summary>
    protected bool IsCpu(IArticle article) => ProductService.IsMemberOfArticleGroup(article.Mlfb, "Cpu");

    protected void SetConformity(Device device)
    {
        Conformities.Add(new RuleConformity
        {
            Object = device,
            Rule = this
        });
    }
}
