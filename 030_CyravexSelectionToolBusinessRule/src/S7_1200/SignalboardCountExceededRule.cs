/*
 * Warns when an S7_1200 device holds more than one signal board. It first counts accessories of
 * article group "Signalboard" across the whole device. Only if that count is at most one does it
 * check each plugged CPU. Each level stops at the first violation, so one device gives at most one
 * warning.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections.Generic;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.S7_1200.Auto;
using Cyravex.Business.SelectionTool.Helper;

namespace Cyravex.SelectionTool.Business.Rules.S7_1200
{
    public class SignalboardCountExceededRule : BaseDeviceRuleS71200
    {
        public SignalboardCountExceededRule()
        {
            RuleType = "Warning";
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);
            if (null == device) return;

            // **************************************************************************************************************
            // check signalboards
            // **************************************************************************************************************
            var signalboardsInDevice = device.GetArticlesAllWithOrderOnly<Accessory>(deviceGraph, false).Where(acc => ProductService.IsMemberOfArticleGroup(acc.Mlfb, "Signalboard")).ToList();
            // With two or more signal boards in the device, the violation carries no involved
            // objects. The return skips the per-CPU check.
            if (signalboardsInDevice.Count() > 1)
            {
                ConstraintViolations.Add(new RuleConstraintViolation
                {
                    Object = device,
                    Rule = this
                });
                return;
            }


            // This loop is reached only when the device holds zero or one signal board.
            foreach (var cpu in device.GetPluggedModulesInRacksByArticleGroup("Cpu", deviceGraph, ProductService))
            {
                // The CPU's own signal board accessories are kept only if they also appear in the
                // device list, using default equality. Distinct then merges entries with equal Id,
                // so two objects with the same Id count once.
                var signalboardsInCpu = cpu.GetAccessories(deviceGraph).Where(acc => ProductService.IsMemberOfArticleGroup(acc.Mlfb, "Signalboard")).Intersect(signalboardsInDevice)
                .Distinct(new LambdaComparer<Accessory>((acc1, acc2) =>
                {
                    return acc1.Id == acc2.Id;
                }));

                // The first CPU found with more than one signal board is reported as the involved
                // object, and the scan ends.
                if (signalboardsInCpu.Count() > 1)
                {
                    ConstraintViolations.Add(new RuleConstraintViolation
                    {
                        Object = device,
                        Rule = this,
                        InvolvedObjects = new object[] { cpu }
                    });
                    return;
                }
            }

        }

        public override bool When()
        {
            if (!base.When()) return false;

            return IterateDevices(d => "S7_1200" == d.DeviceTypeId);
        }
    }
}
