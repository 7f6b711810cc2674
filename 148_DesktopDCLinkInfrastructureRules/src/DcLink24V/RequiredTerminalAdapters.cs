using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Cyravex.Plugin;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.UI.Resources;
using Shared.DCLink.ApplicationServices.DcLink24V.VS_ValidateDcLink24VGroups;
using System;

namespace Desktop.DCLink.Infrastructure.Rules.DcLink24V;

/// <summary>
/// Problem: If a token is missing, then next to the logical connection there's no port to which an 24V consumer can be connected.
/// Therefore we need a way show the user that something is missing.
/// </summary>
public sealed class RequiredTerminalAdapters : ValidateDcLink24VGroupsBase
{
    /// <summary>
    /// The fixed id ties the reported results to this rule, so it must not change.
    /// </summary>
    public override Guid RuleId { get; } = new("616F7A28-6BED-4668-A189-C320E492010B");

    public override string Name => nameof(RequiredTerminalAdapters);

    protected override string Title => UITexts.Sizer_ID_DcLink24VTerminalAdapters_ValidationTitle;

    protected override string Message => UITexts.Sizer_ID_DcLink24VTerminalAdapters_RequiredQuantityMessage;

    protected override CalculationResultType ResultType => CalculationResultType.Error;

    /// <summary>
    /// True when fewer terminal adapters than consumer groups are there (240 TerminalAdapterSuitability gives Error);
    /// the base class then raises the Error result.
    /// </summary>
    protected override bool Predicate(ValidateDcLink24VGroupsResult suitabilities)
    {
        // A null result throws instead of counting as a pass or a fail.
        ArgumentNullException.ThrowIfNull(suitabilities, nameof(suitabilities));

        return suitabilities.TerminalAdapterSuitability.Result == ValidationResult.Error;
    }
}
