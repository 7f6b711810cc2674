/*
 * Specializes the base rule for articles connected to X2 of a redundant device. It chooses which
 * CPUs in the device get checked and which connected articles count as a violation.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.Model;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.GeneralFinal;

//GF-S7-1500-035
public class RedundantDeviceHasPlcConnectedToX2Rule : RedundantDeviceHasArticleConnectedToX2RuleBase
{
    /// <summary>
    /// A CPU is checked only when its product data does not mark
    /// NoIncreasedSyncLoadForConnectedPLCs as truthy.
    /// </summary>
    protected override bool IsRelevantArticleInRedundantDevice(IArticle article) => IsCpu(article) && !SupportsPlcsWithinRing(article);

    protected override bool ViolatesRuleWhenConnected(IArticle article) => IsPlc(article);

    protected override void MarkRuleAsDone() => MarkAsDone<RedundantDeviceHasPlcConnectedToX2Rule>();

    /// <summary>
    /// Any article in the Cpu article group counts as a violating connection.
    /// </summary>
    private bool IsPlc(IArticle article) => ProductService.IsMemberOfArticleGroup(article.Mlfb, "Cpu");

    private bool SupportsPlcsWithinRing(IArticle article) => ProductService.GetArticlePropertyValue(article.Mlfb, "NoIncreasedSyncLoadForConnectedPLCs").IsTruthy();
}
