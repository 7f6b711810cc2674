/*
 * Declares a warning rule for DC link groups. It gives the flag-triggered base its Warning status
 * and the title and description keys for the storage property BridgesPackCountWarning.
 */
#region

using System;
using System.Collections.Generic;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Desktop.DCLink.PlugIn.Types;
using Cyravex.Plugin;

#endregion

namespace Desktop.DCLink.Infrastructure.Rules.Arrangement;

public class DCLinkOrderedBridgesPackCountRule : FlagTriggeredRuleBase
{
    /// <summary>
    /// A literal equal to the class name, so renaming the class leaves it unchanged.
    /// </summary>
    public override string Name => "DCLinkOrderedBridgesPackCountRule";
    public override Guid[] DeviceorGroupTypeGuid => [DcLinkGroupType.GroupTypeId];
    public override ExtensibleGroupType? ExtGroupType => null;
    public override Guid RuleId => Guid.Parse("44DF91D7-850B-4370-969E-A093F5A1C4CC");
    public override IReadOnlyList<string> RelevantStoragePropertyNames => ["BridgesPackCountWarning"];
    protected override CalculationResultType Status => CalculationResultType.Warning;
    protected override string Title => "Sizer_ID_MsgAboutDCLinkArrangementBridgesTitle";
    protected override string Description => "Sizer_ID_MsgAboutDCLinkArrangementBridgesWarning";
}
