using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Data;
using System.Collections.Generic;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Business.Configurator;

/// <summary>
/// Creates InsertArticleModels for different (sub)systems. This class must be thread-safe.
/// </summary>
public class InsertSafetyArticlesModelFactory : IInsertSafetyArticlesModelFactory
{
    /// <inheritdoc />
    public IInsertSafetyArticleModel Create(IEnumerable<UseCase> useCases)
    {
        // The factory holds no state. Each call builds a separate model around the given sequence.
        return new InsertSafetyArticleModel(useCases);
    }
}
