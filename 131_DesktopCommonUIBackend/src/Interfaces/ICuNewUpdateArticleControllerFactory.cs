// Update-article controllers of control units that the converter, motor and axis backends ask for; missing from the first commit (116 implements it).
using Desktop.Common.UI.Backend.Controller.UpdateArticles;
using Shared.Common.DomainModel.Commons.Enums;

namespace Desktop.Common.UI.Backend.Interfaces;

/// <summary>
/// Creates the update-article controller of a control unit and tells whether assigning an axis with a control mode
/// changes the control unit's articles.
/// </summary>
public interface ICuNewUpdateArticleControllerFactory
{
    /// <summary>Null when the project holds no control unit with that id.</summary>
    INewUpdateArticleController GetUpdateArticleController(string controlUnitId);

    bool IsUpdateArticleNeeded(string cuId, string axisId, ControlMode selectedControlMode);
}
