/*
 * Resolves display text for a TextDef and builds error messages from a resource id plus format
 * arguments.
 */
using Shared.Common.Infrastructure.ConfigurationEngine.Definition.Def;

namespace Shared.Common.Infrastructure.ConfigurationEngine.Interface;

public interface ITranslationHelper
{
    string GetText(TextDef def);

    string GetErrorText(string errorResourceId, params object[] args);
}
