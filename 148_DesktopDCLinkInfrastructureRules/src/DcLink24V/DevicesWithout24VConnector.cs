/*
 * Validation rule that raises a warning when the 24V group validation lists any device without a
 * 24V connector. Its overrides give ValidateDcLink24VGroupsBase the rule id, the resource keys for
 * title and message, the warning severity and the predicate.
 */
using System;
using System.Linq;
using Cyravex.Plugin;
using Shared.DCLink.ApplicationServices.DcLink24V.VS_ValidateDcLink24VGroups;

namespace Desktop.DCLink.Infrastructure.Rules.DcLink24V;

public sealed class DevicesWithout24VConnector : ValidateDcLink24VGroupsBase
{
    public override Guid RuleId => new("1D8AE919-C941-4C70-89A5-63612DE3E356");

    public override string Name => nameof(DevicesWithout24VConnector);
    protected override string Title => "Sizer_ID_DcLink24VTerminalAdapters_WithoutConnectorWarningTitle";
    protected override string Message => "Sizer_ID_DcLink24VTerminalAdapters_WithoutConnectorWarning";

    protected override CalculationResultType ResultType => CalculationResultType.Warning;

    protected override bool Predicate(ValidateDcLink24VGroupsResult suitabilities)
    {
        ArgumentNullException.ThrowIfNull(suitabilities, nameof(suitabilities));

        // An empty DevicesWithoutConnector gives false and no warning.
        return suitabilities.DevicesWithoutConnector.Any();
    }
}
