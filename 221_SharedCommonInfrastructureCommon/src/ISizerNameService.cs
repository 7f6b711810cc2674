/*
 * Builds a name for a sizer group from a text id.
 */
using Shared.Common.Infrastructure.Commons.ProjectNavigation;

namespace Shared.Common.Infrastructure.Commons;

public interface ISizerNameService
{
    string CreateName(SizerGroup group, string textId);
        
}
