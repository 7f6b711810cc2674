using Cyravex.SelectionTool.Business.Rules.ET200_SP.Facts;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.SelectionTool.Business.Rules.ET200_SP.Helper.ValueObjects;
/// <summary>
/// Value object containing the recommended base unit for a motor starter
/// </summary>
internal class MotorStarterBaseUnitRecommendation
{
    /// <summary>
    /// Creates a new instance
    /// </summary>
    public MotorStarterBaseUnitRecommendation(Module motorStarter, Article baseUnitArticle, string violationTextId,
        string recommendedBaseUnit)
    {
        Motorstarter = motorStarter;
        BaseUnitArticle = baseUnitArticle;
        ViolationTextId = violationTextId;
        RecommendedBaseUnit = recommendedBaseUnit;
    }

    public Article BaseUnitArticle { get; }
    public Module Motorstarter { get; }
    public string RecommendedBaseUnit { get; }
    public string ViolationTextId { get; }
}
