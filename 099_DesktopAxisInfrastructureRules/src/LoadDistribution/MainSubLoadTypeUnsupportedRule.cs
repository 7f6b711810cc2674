/*
 * Configures the load-type rule for main/sub groups. An Error is set when the load container group
 * of the leading axis, or of the main axis, holds one of the five listed load device types. The
 * same happens when it holds a mechanical system whose MechSysDefinitionName is LinearFeeder.
 */
using Desktop.Load.PlugIn.Types;
using Shared.Base.GuidPool;
using System;
using System.Collections.Generic;

namespace Desktop.Axis.Infrastructure.Rules.LoadDistribution;

public class MainSubLoadTypeUnsupportedRule : LoadDistributionLoadTypeUnsupportedRuleBase
{
    public override Guid RuleId => Guid.Parse("3D47F1C8-5FBA-490B-AB98-3AC2B3E66292");

    public override string Name => "MainSubLoadTypeUnsupportedRule";

    public override Guid LoadDistributionGroupTypeId => Guids4Plugin.MainSubGroupTypeId;
    /// <summary>
    /// The collection is built anew on each access and matched against device type ids as strings.
    /// </summary>
    public override IEnumerable<string> UnsupportedLoadTypeIds => [
                                                                   ConstantLoadDeviceType.SizerDeviceTypeId.ToString(),
                                                                   LoadCharacteristicDeviceType.SizerDeviceTypeId.ToString(),
                                                                   LoadCycleDeviceType.SizerDeviceTypeId.ToString(),
                                                                   SpindleWithLoadPointsDeviceType.SizerDeviceTypeId.ToString(),
                                                                   LoadCycleImportDeviceType.SizerDeviceTypeId.ToString(),
                                                                   ];

    /// <summary>
    /// Matched against the MechSysDefinitionName property of the mechanical system device in the
    /// axis's load container group.
    /// </summary>
    public override IEnumerable<string> UnsupportedMechanicalSystemNames => ["LinearFeeder"];

    public override string TitleTextId => "Sizer_ID_MainSub_AdditionalLoadError_Title";

    public override string MessageTextId => "Sizer_ID_MainSub_AdditionalLoadError_Message";
}
