using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.DQ.DomainModel;

namespace Shared.DQ.Infrastructure.Adapter.Interfaces;

/// <summary>
/// Read access to the additional DRIVE-CLiQ articles stored on a device.
/// </summary>
public interface IReadOnlyAdditionalArticleAdapter : IReadOnlyIdentifiable
{
    IReadOnlyList<DriveCliqAdditionalArticle> GetArticles();
}

/// <summary>
/// Read and write access to the additional DRIVE-CLiQ articles stored on a device.
/// </summary>
public interface IAdditionalArticleAdapter : IReadOnlyAdditionalArticleAdapter
{
    void SaveArticles(IReadOnlyList<DriveCliqAdditionalArticle> articles);
}
