/*
 * Creates a name for a group from a text id, or returns null.
 */
using Cyravex.Plugin;

namespace Desktop.Common.PlugIn.Types;

public interface ISizerNameService
{
    string? CreateName(IGroup group, string textId);
}
