/*
 * The factory builds an IInsertSafetyArticleModel from a set of use cases. That model then answers
 * one question: whether all use cases are plugged for a given function, subsystem type and
 * read-only article.
 */
using System.Collections.Generic;
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Data;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Business.Configurator;

public interface IInsertSafetyArticleModel
{
    bool AllUseCasesPlugged(Function function, SubsystemType subsystemType, IReadOnlyArticle article);
}

public interface IInsertSafetyArticlesModelFactory
{
    IInsertSafetyArticleModel Create(IEnumerable<UseCase> useCases);
}
