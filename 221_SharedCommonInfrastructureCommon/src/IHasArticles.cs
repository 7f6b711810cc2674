/*
 * Implemented by anything that can list its articles with their quantities.
 */
using System.Collections.Generic;
using Shared.Common.DomainModel.Commons;

namespace Shared.Common.Infrastructure.Commons;

public interface IHasArticles
{
    IEnumerable<ArticleWithQuantity> GetArticles();
}
