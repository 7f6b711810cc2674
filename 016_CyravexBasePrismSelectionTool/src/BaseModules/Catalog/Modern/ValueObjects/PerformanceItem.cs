/*
 * Pairs an article with a rating equal to its maximum rating minus the requirement, never below
 * 1.0.
 */
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ValueObjects;

public class PerformanceItem
{
    internal readonly Article Article;

    public PerformanceItem(Article article, double performanceRequirement, double performanceRatingMax)
    {
        Article = article;
        PerformanceRatingMax = performanceRatingMax;
        // For example, max 10 and requirement 4 give 6; requirement 12 gives 1.0.
        PerformanceRating = Math.Max(PerformanceRatingMax - performanceRequirement, 1.0);
    }

    public double PerformanceRating { get; }

    public double PerformanceRatingMax { get; }
}
