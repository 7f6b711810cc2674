/*
 * Supplies the settings for an informational check on DC link groups that is tied to the stored
 * ClearancePositionError property. The inherited FlagTriggeredRuleBase logic uses these values to
 * report an Info status under this rule's fixed id, with the two resource keys below as title and
 * message.
 */
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Desktop.DCLink.PlugIn.Types;
using Cyravex.Plugin;

namespace Desktop.DCLink.Infrastructure.Rules.Arrangement
{
    public class ClearancePositionRule : FlagTriggeredRuleBase
    {
        public override string Name => nameof(ClearancePositionRule);
        public override Guid[] DeviceorGroupTypeGuid => new[] { DcLinkGroupType.GroupTypeId };

        public override ExtensibleGroupType? ExtGroupType => null;

        public override Guid RuleId => Guid.Parse("9AE54C63-D391-4E06-B6D1-91CDD71DFFDA");

        public override IReadOnlyList<string> RelevantStoragePropertyNames => ["ClearancePositionError"];

        protected override CalculationResultType Status => CalculationResultType.Info;

        protected override string Title => "ID_DCLink_Arrangement_Criteria";

        protected override string Description => "ID_DCLink_ClearancePositionError_Message";
    }
}
