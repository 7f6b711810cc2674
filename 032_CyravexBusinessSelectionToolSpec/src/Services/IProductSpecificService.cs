using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Specific.IPC;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Business.SelectionTool.Specific.Services;

public interface IProductSpecificService
{
    /// <summary>
    /// Looked up per DeviceType. In the licence dictionary below, one state code maps to a list, so
    /// a code can hold several entries.
    /// </summary>
    IEnumerable<MlfbConfiguration> GetAssistentMlfbConfiguration(DeviceType deviceType);

    /// <summary>
    ///     Provides access to all radio licence file objects.
    /// </summary>
    /// <returns>Dictionary (index = State code, value = list of upload targets for csv file).</returns>
    Dictionary<string, List<RadioLicenceObject>> GetRadioLicenceDictionary();
}
