/*
 * Declares the controller for a linear motor's dimensioning specs. The setters for max traversing
 * distance, precision cooler and heat sink profiles take the affected UpdatedDeviceArticles list,
 * while SetAirGap takes only a value. Each GetUpdateArticleController4 method takes a candidate
 * value and returns a selectionPossible flag together with an INewUpdateArticleController.
 * SecondarySectionConfiguration has such a query but no setter here.
 */
using System.Collections.Generic;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Common.UI.Backend.Controller.UpdateArticles;
using Shared.Common.DomainModel.Commons.UpdateArticle;
using Shared.Motor.DomainModel.Enums;
using Siemens.Sizer.Significance;

namespace Desktop.Motor.UI.Backend.Interfaces.LinearMotor;

public interface ILinearMotorDimSpecsController : IController
{
    event EventHandler DimSpecsValueChanged;
    event EventHandler CalculatedTraversingDistanceValueChanged;
    /// <summary>
    /// This value is a plain double?, unlike the SZDouble? values that the setters take. Its change
    /// comes through CalculatedTraversingDistanceValueChanged, not DimSpecsValueChanged.
    /// </summary>
    public double? TraversingDistanceFromLinearFeeder { get; }
    LinearMotorDimSpecsInformation LinearMotorDimSpecsInformation { get; }

    void SetMaxTraversingDistance(SZDouble? value, IReadOnlyList<UpdatedDeviceArticles> updatedArticles);
    void SetPrecisionCoolerNeeded(bool value, IReadOnlyList<UpdatedDeviceArticles> updatedArticles);
    void SetHeatSinkProfilesNeeded(bool value, IReadOnlyList<UpdatedDeviceArticles> updatedArticles);
    void SetAirGap(SZDouble? value);

    (bool selectionPossible, INewUpdateArticleController updateArticleController)
        GetUpdateArticleController4PrecisionCooler(bool selectedValue);

    (bool selectionPossible, INewUpdateArticleController updateArticleController)
        GetUpdateArticleController4MaxTraversingDistance(SZDouble? selectedValue);

    (bool selectionPossible, INewUpdateArticleController updateArticleController)
        GetUpdateArticleController4SecondarySectionConfiguration(SecondarySectionConfiguration selectedValue);

    (bool selectionPossible, INewUpdateArticleController updateArticleController)
        GetUpdateArticleController4HeatSinkProfiles(bool selectedValue);
}
