using Shared.Common.DomainModel.Commons.Enums;
using Shared.Converter.DomainModel.FrequencyConverter;

namespace Shared.CE.ApplicationServices.SS_GetControlUnitInAndOutputs;

public partial class GetControlUnitInAndOutputsServiceJob
{
    /// <summary>
    /// The socket data of every module type the input can count, keyed as the callers key the counts:
    /// the terminal module type names and the option boards TB30 and TB30_3. A type the database
    /// does not know (also under its hyphenated name, e.g. TB30-3) is left out.
    /// </summary>
    private Dictionary<string, TerminalModuleData> GetTerminalModuleData()
    {
        var result = new Dictionary<string, TerminalModuleData>();
        foreach (var name in Enum.GetNames<TerminalModule>().Append(TB30).Append(TB30_3))
        {
            var data = _dbAdapterForControlElectronics.GetTerminalModuleData(name)
                       ?? _dbAdapterForControlElectronics.GetTerminalModuleData(name.Replace('_', '-'));
            if (data is not null)
            {
                result[name] = data;
            }
        }

        return result;
    }
}
