/*
 * Returns texts for the Sinumerik product: article text by mlfb, texts for axis counts, and
 * program texts by identifier. The four GetProgramText overloads cover each combination of an
 * optional effect and optional params arguments.
 */
using Cyravex.Plugin;

namespace Cyravex.Talnedor.Product.Sinumerik.Core.Services
{
    public interface ILocalizationService
    {
        ArticleText GetArticleText(string mlfb);
        ProgramText GetAssignedMainAxesDescription(int assignedMainAxesCount);
        string GetBasicAxisCountText(int basicAxisCount);
        ProgramText GetProgramText(string id);
        ProgramText GetProgramText(string id, ProgramTextEffect effect);
        ProgramText GetProgramText(string id, params object[] args);
        ProgramText GetProgramText(string id, ProgramTextEffect effect, params object[] args);
    }
}
