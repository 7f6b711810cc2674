/*
 * Factory contract that returns the frequency converter article description text for an axis, with
 * a logger supplied.
 */
using Siemens.Sizer.Logging.Interfaces;

namespace Shared.Converter.Infrastructure.Factories.Interfaces;

public interface IFreqConvArticleDescriptionFactory
{
    string GetArticleDescription4FreqConv(string axisId, ISizerLogger sizerLogger);
}
