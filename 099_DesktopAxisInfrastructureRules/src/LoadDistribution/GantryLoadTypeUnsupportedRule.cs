/*
 * Sets up the shared load-type check for gantries. It supplies the gantry group type id, five load
 * device-type ids converted to strings, an empty list of mechanical system names, and the text ids
 * of the error title and message.
 */
namespace Desktop.Axis.Infrastructure.Rules.LoadDistribution;

using System;
using System.Collections.Generic;
using Desktop.Load.PlugIn.Types;
using Shared.Base.GuidPool;

public class GantryLoadTypeUnsupportedRule : LoadDistributionLoadTypeUnsupportedRuleBase
{
    public override Guid RuleId => Guid.Parse("A72B6842-79B9-43A4-AD9F-8854C4171294");

    public override string Name => nameof(GantryLoadTypeUnsupportedRule);

    public override Guid LoadDistributionGroupTypeId => Guids4Plugin.GantryGroupTypeId;

    public override IEnumerable<string> UnsupportedLoadTypeIds =>
    [
        ConstantLoadDeviceType.SizerDeviceTypeId.ToString(),
        LoadCharacteristicDeviceType.SizerDeviceTypeId.ToString(),
        LoadCycleDeviceType.SizerDeviceTypeId.ToString(),
        SpindleWithLoadPointsDeviceType.SizerDeviceTypeId.ToString(),
        LoadCycleImportDeviceType.SizerDeviceTypeId.ToString()
    ];

    /// <summary>
    /// Empty, so no mechanical system name is listed as unsupported for gantries.
    /// </summary>
    public override IEnumerable<string> UnsupportedMechanicalSystemNames => Array.Empty<string>();

    public override string TitleTextId => "Sizer_ID_Gantry_AdditionalLoadError_Title";

    public override string MessageTextId => "Sizer_ID_Gantry_AdditionalLoadError_Message";
}
