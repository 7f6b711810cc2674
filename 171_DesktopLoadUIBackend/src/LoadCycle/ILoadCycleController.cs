/*
 * Extends the base load cycle contract with editor settings: maximum limits, table units and
 * significance, plus save calls for the limits and units.
 */
using Desktop.Common.UI.Backend.Controller;

using Shared.Load.DomainModel.LoadCycle.DomainObjects;

namespace Desktop.Load.UI.Backend.LoadCycle
{
    public interface ILoadCycleController : ILoadCycleBaseController
    {
        LoadCycleEditorMaxLimits EditorMaxLimits { get; set; }

        void SaveMechanicsEditorLimits();

        LoadCycleEditorTableUnits TableUnits { get; set; }

        LoadCycleEditorSignificance TableSignificance { get; set; }
         
        void SaveTableUnits();
    }
}
