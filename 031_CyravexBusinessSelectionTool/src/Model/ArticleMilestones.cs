/*
 * Two fixed article milestone codes and a read-only product status interface.
 */
namespace Cyravex.Business.SelectionTool.Model;

public struct ArticleMilestones
{
    public const int Released = 300;
    public const int Deprecated = 490;
}

public interface IProductStatus
{
    string OriginalMlfb { get; }
    string Flag { get; }
    string SubstituteMlfb { get; }
}
