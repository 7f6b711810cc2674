using System;
using System.Linq;
using Cyravex.Plugin;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.DCLink.ApplicationServices.DcLink24V.VS_ValidateDcLink24VGroups;

namespace Desktop.DCLink.Infrastructure.Rules.DcLink24V;

public sealed class DcLink24VCurrentLimitExceeded : ValidateDcLink24VGroupsBase
{
    /// <summary>
    /// Differs from DevicesWithout24VConnector's id only in the last digit. Both ids must stay
    /// distinct and stable.
    /// </summary>
    public override Guid RuleId => new("1D8AE919-C941-4C70-89A5-63612DE3E355");

    public override string Name => nameof(DcLink24VCurrentLimitExceeded);
    protected override string Title => "ID_DimensioningCriteria";
    protected override string Message => "Sizer_ID_DcLink24V_Busbar_Exceeds_Limit";
    
    protected override CalculationResultType ResultType => CalculationResultType.Error;

    /// <summary>
    /// Questionable results do not trigger this rule. An empty GroupCurrents list yields false.
    /// </summary>
    protected override bool Predicate(ValidateDcLink24VGroupsResult suitabilities)
    {
        ArgumentNullException.ThrowIfNull(suitabilities, nameof(suitabilities));
        
        // A DC link 24V object can be suitable, questionable, or not suitable
        // this rule triggers an error when there is at least one that is not suitable
        return suitabilities.GroupCurrents.Any(x => x.ValidationResult == ValidationResult.Error);
    }
}
