/*
 * Supplies a list of description and value pairs on request.
 */
using System.Collections.Generic;

namespace Shared.Common.ApplicationServices.Commons
{
    public interface IDeveloperInfoProvider
    {
        List<DeveloperInfo> GetDeveloperInfos();
    }
}
