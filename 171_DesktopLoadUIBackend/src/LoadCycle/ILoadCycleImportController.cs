/*
 * Extends the base contract with a nullable file name and a DeleteFilename call.
 */
using Desktop.Common.UI.Backend.Controller;

namespace Desktop.Load.UI.Backend.LoadCycle
{
    public interface ILoadCycleImportController : ILoadCycleBaseController
    {
        string? FileName { get; set; }
        void DeleteFilename();
    }
}
