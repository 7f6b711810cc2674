/*
 * Turns safety levels and text ids into display texts. Enum overloads map each known level to a
 * translator text and every other value to ProgramText.Empty. GetText resolves an id in two
 * stages: first a fixed table and the application text adapter, then the translator factory. It
 * treats any result equal to the id as not found.
 */
using System;
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.SafetyEvaluation.Adapter;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Data;

public class Localization(
  ITranslatorFactory translatorFactory,
  IApplicationTextAdapter applicationTextAdapter,
  ICultureProvider cultureProvider)
    : ILocalization
{
    private readonly IApplicationTextAdapter _applicationTextAdapter = applicationTextAdapter;
    private readonly ICultureProvider _cultureProvider = cultureProvider;

    /// <summary>
    /// Only the three named integrity levels have texts; None and any other value give
    /// ProgramText.Empty instead of throwing.
    /// </summary>
    public IProgramText For(SafetyIntegrityLevel level) => level switch
    {
        SafetyIntegrityLevel.Sil1 => TranslatorFactory.ForText("SafetyEvaluation.SafetyIntegrityLevel.Sil1"),
        SafetyIntegrityLevel.Sil2 => TranslatorFactory.ForText("SafetyEvaluation.SafetyIntegrityLevel.Sil2"),
        SafetyIntegrityLevel.Sil3 => TranslatorFactory.ForText("SafetyEvaluation.SafetyIntegrityLevel.Sil3"),
        _ => ProgramText.Empty
    };

    public IProgramText For(PerformanceLevel level) => level switch
    {
        PerformanceLevel.PlA => TranslatorFactory.ForText("SafetyEvaluation.PerformanceLevel.PlA"),
        PerformanceLevel.PlB => TranslatorFactory.ForText("SafetyEvaluation.PerformanceLevel.PlB"),
        PerformanceLevel.PlC => TranslatorFactory.ForText("SafetyEvaluation.PerformanceLevel.PlC"),
        PerformanceLevel.PlD => TranslatorFactory.ForText("SafetyEvaluation.PerformanceLevel.PlD"),
        PerformanceLevel.PlE => TranslatorFactory.ForText("SafetyEvaluation.PerformanceLevel.PlE"),
        _ => ProgramText.Empty
    };

    /// <summary>
    /// A result equal to the id counts as a miss at both stages. For example, "Foo" passes through
    /// the first stage unchanged, goes to the factory, and comes back null if the factory also
    /// returns "Foo".
    /// </summary>
    public string GetText(string id)
    {
        var text = GetTextForSafetyEvaluation(id);

        if (text == id)
        {
            text = TranslatorFactory.ForText(id).Text;
        }

        return text == id ? null : text;
    }

    /// <summary>
    /// Arms are tested top to bottom. "SafetyEvaluation.RemoveVdma" reaches the translator factory
    /// only because its arm comes before the prefix arm, which would send it to the adapter. Ids
    /// outside the table and the prefix, null included, come back unchanged.
    /// </summary>
    public string GetTextForSafetyEvaluation(string id)
    {
        return id switch
        {
            "SafetyEvaluationSubTitleFormat" => "{0}: {1}\n{2}: {3}",
            "SafetyArticleTextId" => "SafetyArticle",
            "OtherArticleTextId" => "Other",
            "SafetyEvaluation.RemoveVdma" => TranslatorFactory.ForText(id).Text,
            _ when id != null && id.StartsWith("SafetyEvaluation") => _applicationTextAdapter.Translate(id, _cultureProvider.GetCurrentCulture()),
            _ => id
        };
    }

    public IProgramText For(string id)
    {
        return TranslatorFactory.ForText(id);
    }

    public IProgramText For(string id, params object[] args)
    {
        return TranslatorFactory.ForText(id, args);
    }

    public IProgramText For(string id, ProgramTextEffect effect)
    {
        return TranslatorFactory.ForText(id, effect);
    }

    /// <summary>
    /// Exposed so other code, such as the safety values dialog view model, builds texts with the
    /// same factory.
    /// </summary>
    public ITranslatorFactory TranslatorFactory { get; } = translatorFactory;
}
