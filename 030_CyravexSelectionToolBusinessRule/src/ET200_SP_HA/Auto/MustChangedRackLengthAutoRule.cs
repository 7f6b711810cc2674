/*
 * Sets the MLFB of each ET200_SP_HA rack from that device type's rack articles. A rack whose
 * RackLength is Auto gets the shortest rack whose usable length covers the calculated device
 * module width. Any other rack gets the rack whose usable length is closest to its RackLength in
 * millimetres.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Shared.Units;

namespace Cyravex.SelectionTool.Business.Rules.ET200_SP_HA.Auto;

public class MustChangedRackLengthAutoRule : BaseDeviceRuleEt200SpHa
{
    public MustChangedRackLengthAutoRule()
    {
        RuleType = "Auto";
    }

    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
        var device = GetDevice(deviceGraph);
        if (null == device)
            return;

        var racks = GetRacks();
        var racksList = racks.ToList();
        
        foreach (var rack in device.GetArticlesUnplugged<Rack>(SolutionGraph))
        {
            var shouldNewMlfb = GetRackMlfb(device, rack, racksList);
            // A null result, as when no rack is long enough, leaves the MLFB unchanged.
            if (shouldNewMlfb != null && shouldNewMlfb != rack.Mlfb)
                rack.Mlfb = shouldNewMlfb;
        }
    }

    private string? GetRackMlfb(Device device, Rack rack, IEnumerable<string> availableRacks)
    {
        ValueWithUnit length;
        
        if (HasAutoLength(rack))
        {
            var preferredRackLength = CalculationService.CalculateValueWithUnit("Limits.DeviceDimensionModules.Width", device, SolutionGraph);
            return GetShortestPossibleRack(availableRacks, preferredRackLength);
        }

        length = GetDesiredLength(rack);
        return GetRackWithBestMatchForLength(availableRacks, length);
    }

    private static ValueWithUnit GetDesiredLength(Rack rack)
    {
        var racklength = (rack["RackLength"] as string).As(Unit.MilliMeter);
        return racklength;
    }

    private static bool HasAutoLength(Rack rack)
    {
        return rack["RackLength"] as string == "Auto";
    }

    private ValueWithUnit GetLength(string mlfb)
    {
        return ProductService.GetArticlePropertyValue(mlfb, "LengthUsable");
    }

    public string? GetShortestPossibleRack(IEnumerable<string> racks, ValueWithUnit minWidth)
    {
        // Rounding to five decimals in metres means that 0.4800000001 m is compared as 0.48 m.
        var roundedMinWidth = minWidth.AsUnit(Unit.Meter).Round(precision: 5);
        
        // Racks are tried from the shortest usable length upward, so the first fit is the
        // shortest; null if none fits.
        foreach (var rackMlfb in racks.OrderBy(GetLength))
        {
            var rackWidth = GetLength(rackMlfb);

            if (roundedMinWidth <= rackWidth)
                return rackMlfb;
        }

        return null;
    }

    public string? GetRackWithBestMatchForLength(IEnumerable<string> racks, ValueWithUnit targetWidth)
    {
        // For example, with a target of 500 mm, racks of 482 and 530 mm differ by 18 and 30, so
        // the shorter rack wins. Ties keep catalogue order, and an empty list gives null.
        return racks
            .OrderBy(r => (GetLength(r) - targetWidth).Abs())
            .FirstOrDefault();
    }

    private IEnumerable<string> GetRacks()
    {
        return ProductService
            .GetArticlesForDeviceType("ET200_SP_HA")
            .Where(a => ProductService.GetArticleType(a) == "R");
    }

    public override bool When()
    {
        if (!base.When())
            return false;
        
        if (!IsDone<NotExistsRackAutoRule>())
            return false;

        if (!IsDone<CreatePeripheryCarrierModuleAutoRule>())
            return false;

        // The rule marks itself done whatever IterateDevices returns, once both prerequisites are
        // done.
        IterateDevices(d => "ET200_SP_HA" == d.DeviceTypeId);
        MarkAsDone<MustChangedRackLengthAutoRule>();
        return true;
    }
}
