using Shared.Common.ApplicationServices.Commons;

namespace Shared.Common.ApplicationServices.General.SS_UpdateArticles;

/// <summary>
/// Binds the service to its input and result types.
/// </summary>
public interface ISS_UpdateArticles : IServiceBase<UpdateArticlesInput, UpdateArticlesResult>
{
}
