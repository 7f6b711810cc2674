using System.Collections.Generic;

namespace Desktop.Common.Infrastructure.PrintingModule.Interfaces
{
    /// <summary>
    /// Factory to retrieve control electronics specific data that is used during printing.
    /// </summary>
    public interface IControlElectronicsDataSource
    {
        /// <summary>
        /// Looks up control unit details by axis id, except GetControlUnitNameAndType, which takes
        /// a control unit id.
        /// </summary>
        string GetControlUnitNameAndTypeForAxis(string axisId);
        string GetControlUnitNameAndType(string cuId);
        string GetControllerName(string axisId);
        string GetClosedLoopControlTypeName(string axisId);
        string GetCycleClockValue(string axisId);
        IEnumerable<string> GetSelectedSafetyFunctionsName(string axisId);
        IEnumerable<string> GetAvailableSafetyFunctionsName(string axisId);
    }
}
