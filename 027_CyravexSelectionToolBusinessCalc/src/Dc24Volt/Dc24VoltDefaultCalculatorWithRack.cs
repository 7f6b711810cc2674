/*
 * Variant of the default calculator for rack-based devices, where current values are entered per
 * device rather than per article. The rated and peak currents come from the device properties
 * "ModifiedRatedCurrent" and "ModifiedPeakCurrent". Every interface or article of a device
 * therefore reports the same whole-device value, and the 1L gate of the parent class is skipped.
 * Data counts as valid only when both properties exist. Only the first CPU or IM plugged anywhere
 * in the device is flagged as needing a 1L interface.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Shared.Units;
using Module = Cyravex.Business.SelectionTool.Model.Module;

namespace Cyravex.SelectionTool.Business.Calculation.Dc24Volt
{
    internal class Dc24VoltDefaultCalculatorWithRack : Dc24VoltDefaultCalculator
    {
        public Dc24VoltDefaultCalculatorWithRack(IProductService productService) : base(productService)
        {
        }

        public override bool AreCurrentsDefinedByUser => true;

        public override bool SupportsDetailedCalculation(Device device)
        {
            return false;
        }

        public override double GetCurrentConsumption(ISolutionGraph solutionGraph, NetworkInterface networkInterface)
        {
            Device device = solutionGraph.GetDevice(networkInterface);
            // Returns the device total instead of a per-article share, so the same number comes
            // back for any interface on the device.
            return GetDoubleFromPropertiesContainer(device, "ModifiedRatedCurrent");
        }

        public override double GetCurrentConsumption(ISolutionGraph solutionGraph, Article articleInSegment)
        {
            Device device = solutionGraph.GetDevice(articleInSegment);
            return GetDoubleFromPropertiesContainer(device, "ModifiedRatedCurrent");
        }

        public override double GetCurrentConsumptionMax(ISolutionGraph solutionGraph, NetworkInterface networkInterface)
        {
            Device device = solutionGraph.GetDevice(networkInterface);
            return GetDoubleFromPropertiesContainer(device, "ModifiedPeakCurrent");
        }

        public override bool IsDataValid(Device device)
        {
            // Both properties must be present; a device with only the rated value set is still
            // reported as invalid.
            return device.GetProperty("ModifiedRatedCurrent") != null && device.GetProperty("ModifiedPeakCurrent") != null;
        }

        public override bool NeedsNetworkInterface1L(ISolutionGraph solutionGraph, Article article)
        {
            Device device = solutionGraph.GetDevice(article);
            IEnumerable<Module> cpusOrIMs = device.GetArticlesPluggedAnywhere<Module>(solutionGraph).Where(m => IsCpu(m) || IsIm(m));
            // If the device has no CPU or IM, FirstOrDefault yields null, so a non-null article
            // gets false.
            return cpusOrIMs.FirstOrDefault() == article;
        }
    }
}
