/*
 * Marks the end of the automatic rule phase for ET200_M. When holds only once a passed fact exists
 * for each of the twelve auto rules listed. Then records a passed fact of its own.
 */
namespace Cyravex.SelectionTool.Business.Rules.Et200M.Auto;

using System.Linq;
using GeneralInitial;
using Base;
using Cyravex.Rule.Fact;

public class AllAutoRulesCompletedRule : BaseRule
{
    #region Constructors

    /// <summary>
    /// Creates an instance of type <see cref="AllAutoRulesCompletedRule" />.
    /// </summary>
    public AllAutoRulesCompletedRule()
    {
        // Tagged "Auto" like the rules it waits for.
        RuleType = "Auto";
    }

    #endregion

    public override void Then()
    {
        base.Then();
        // This fact is what rules depending on the completed auto phase can resolve.
        FactLocator.Insert(new RulePassedFact<AllAutoRulesCompletedRule>(), this);
    }

    public override bool When()
    {
        if (!base.When())
        {
            return false;
        }

        // The && chain stops at the first rule without a passed fact. Adding a new auto rule to
        // the completion gate means adding another line here.
        var autoRulesCompleted =
            FactLocator.Resolve<IRulePassedFact<ArticleInWrongDeviceTypeRule>>(this).FirstOrDefault() != null &&
            FactLocator.Resolve<IRulePassedFact<NotExistsRackAutoRule>>(this).FirstOrDefault() != null &&
            FactLocator.Resolve<IRulePassedFact<MustChangedRackLengthAutoRule>>(this).FirstOrDefault() != null &&
            FactLocator.Resolve<IRulePassedFact<SetArticlePropertiesAutoRule>>(this).FirstOrDefault() != null &&
            FactLocator.Resolve<IRulePassedFact<SetDevicePropertiesAutoRule>>(this).FirstOrDefault() != null &&
            FactLocator.Resolve<IRulePassedFact<RedundantPowerSupplyModuleAutoRule>>(this).FirstOrDefault() != null &&
            FactLocator.Resolve<IRulePassedFact<SeparatorModuleAutoRule>>(this).FirstOrDefault() != null &&
            FactLocator.Resolve<IRulePassedFact<ActiveBackplaneBusModulesAutoRule>>(this).FirstOrDefault() != null &&
            FactLocator.Resolve<IRulePassedFact<CableCellForDi326ExAutoRule>>(this).FirstOrDefault() != null &&
            FactLocator.Resolve<IRulePassedFact<FrontConnectorCountChangeAutoRule>>(this).FirstOrDefault() != null &&
            FactLocator.Resolve<IRulePassedFact<SetSimaticSiplusCatalogRule>>(this).FirstOrDefault() != null &&
            FactLocator.Resolve<IRulePassedFact<RedundantInterfaceModuleAutoRule>>(this).FirstOrDefault() != null;

        return autoRulesCompleted;
    }
}
