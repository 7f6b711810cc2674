/*
 * Raises an Info status on a DC link group whose stored 24 V group validation reports an error for
 * its terminal adapter count. The triggering, JSON reading and status update come from
 * ValidateDcLink24VGroupsBase.
 */
using Cyravex.Plugin;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.DCLink.ApplicationServices.DcLink24V.VS_ValidateDcLink24VGroups;

namespace Desktop.DCLink.Infrastructure.Rules.DcLink24V
{
    public sealed class TwoTerminalAdaptersInOneConsumerGroup : ValidateDcLink24VGroupsBase
    {
        public override Guid RuleId => Guid.Parse("2F87E5DD-6988-41BC-9EC2-854BAF215C1B");
        public override string Name => nameof(TwoTerminalAdaptersInOneConsumerGroup);
        protected override string Title => "Sizer_ID_DcLink24VTerminalAdapters_ValidationTitle";
        protected override string Message => "Sizer_ID_DcLink24VTerminalAdapters_MultipleAdaptersInConsumerGroupMessage";
        protected override CalculationResultType ResultType => CalculationResultType.Info;

        protected override bool Predicate(ValidateDcLink24VGroupsResult suitabilities)
        {
            ArgumentNullException.ThrowIfNull(suitabilities);

            // Only the terminal adapter count result is checked; errors in other parts of the
            // validation result do not trigger this rule.
            return suitabilities.TerminalAdaptersCountResult == ValidationResult.Error;
        }
    }
}
