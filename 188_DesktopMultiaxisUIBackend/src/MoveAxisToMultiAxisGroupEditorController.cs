/*
 * Backs the editor that moves an axis into an existing group. It offers only groups of kind
 * MultiAxis as choices, none of them pre-checked, along with a translated placeholder text, and on
 * confirmation it adds the axis id to the chosen group through AddCuaAxis.
 */
using System.Collections.Generic;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Multiaxis.UI.Backend.Dialogs;
using Shared.Common.DomainModel.Commons;
using Shared.Common.Infrastructure.Globalization;
using Shared.Multiaxis.Adapter.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.Multiaxis.UI.Backend;

public class MoveAxisToMultiAxisGroupEditorController : IController
{
    private readonly IProject _project;
    private readonly ISizerGlobalization _globalization;

    public MoveAxisToMultiAxisGroupEditorController(IProject project, ISizerGlobalization sizerGlobalization)
    {
        _project = project;
        _globalization = sizerGlobalization;
    }

    /// <summary>
    /// No setup or teardown is needed, since all state is the two references passed to the
    /// constructor.
    /// </summary>
    public void Deinitialize()
    {
    }

    public void Initialize()
    {
    }

    public string GetTranslatedNotSelectedText()
    {
        return _globalization.GetTranslatedText("ID_NotSelected", true);
    }

    public IEnumerable<AxisModel> GetMultiAxes()
    {
        return AxisCollector.GetMultiAxesInProject(_project, MultiAxisGroupKind.MultiAxis);
    }

    public void MoveAxisToMultiAxesGroup(string axisId, string multiAxisId)
    {
        _project.GetMultiAxis(multiAxisId).AddCuaAxis(axisId);
    }
}
