/*
 * Declares an error rule for DC link groups. It gives the flag-triggered base its Error status and
 * the title and description keys for the storage property InvalidInstallationError.
 */
#region

using System;
using System.Collections.Generic;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Desktop.DCLink.PlugIn.Types;
using Cyravex.Plugin;

#endregion

namespace Desktop.DCLink.Infrastructure.Rules.Arrangement;

public class InvalidInstallationRule : FlagTriggeredRuleBase
{
    public override string Name => "InvalidInstallationRule";
    public override Guid[] DeviceorGroupTypeGuid => [DcLinkGroupType.GroupTypeId];
    public override ExtensibleGroupType? ExtGroupType => null;
    public override Guid RuleId => Guid.Parse("145D7B42-99BA-4F36-A709-4174FFFD9208");
    public override IReadOnlyList<string> RelevantStoragePropertyNames => ["InvalidInstallationError"];
    /// <summary>
    /// Error, where the bridges pack count rule reports only a Warning.
    /// </summary>
    protected override CalculationResultType Status => CalculationResultType.Error;
    protected override string Title => "ID_DCLink_Arrangement_Criteria";
    protected override string Description => "ID_DCLink_InvalidInstallation";
}
