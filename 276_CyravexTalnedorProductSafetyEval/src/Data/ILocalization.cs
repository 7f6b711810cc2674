/*
 * Localization contract. It supplies a translator factory and program texts for safety integrity
 * levels, performance levels and text ids, optionally with format arguments or a text effect. It
 * also offers two plain string lookups by id.
 */
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Data;

public interface ILocalization
{
    ITranslatorFactory TranslatorFactory { get; }
    IProgramText For(SafetyIntegrityLevel level);
    IProgramText For(PerformanceLevel level);
    IProgramText For(string id);
    IProgramText For(string id, params object[] args);
    IProgramText For(string id, ProgramTextEffect effect);
    string GetText(string id);
    string GetTextForSafetyEvaluation(string id);
}
