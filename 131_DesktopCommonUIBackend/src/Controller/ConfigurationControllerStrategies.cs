using System;
using System.Collections.Generic;
using Desktop.Common.UI.Backend.Controller.UpdateArticles;
using Shared.Common.ApplicationServices.General.SS_GetConfiguration;
using Shared.Common.ApplicationServices.General.SS_StartConfiguration;
using Shared.Common.DomainModel.Commons.UpdateArticle;
using Shared.Common.DomainServices.Commons.ConfigurationEngine;
using Siemens.Sizer.ConfigurationEngineInterface;

namespace Desktop.Common.UI.Backend.Controller;

/// <summary>
/// A controller strategy of the options (configuration) area: besides the service input it hands to
/// the controller it keeps the service's last result and state and tells the view model when either changes.
/// </summary>
public interface IConfigurationControllerStrategy<TServiceInputData, TServiceOutputData> : IControllerStrategy<TServiceInputData, TServiceOutputData>
{
    event EventHandler StateChanged;

    event EventHandler ResultChanged;

    TServiceOutputData Result { get; }

    SearchServiceState State { get; }
}

/// <summary>Reads the current configuration of a device.</summary>
public interface IGetConfigurationControllerStrategy : IConfigurationControllerStrategy<GetConfigurationInput, GetConfigurationResult>
{
}

/// <summary>Changes one option of the configuration the user selected.</summary>
public interface IChangeConfigurationControllerStrategy : IConfigurationControllerStrategy<ChangeConfigurationInput, ChangeConfigurationResult>
{
    void RaiseSelectionChanged(IOption affectedOption, IOptionValue changedOption);
}

/// <summary>Starts the configuration over from the base type (resets the options).</summary>
public interface IResetOptionsControllerStrategy : IConfigurationControllerStrategy<StartConfigurationInput, StartConfigurationResult>
{
    void ResetOptions();
}

/// <summary>
/// Repairs an invalid configuration by updating the device's articles: it builds the update-article
/// controller for the dialog and takes over the articles the user accepted.
/// </summary>
public interface IRepairConfigController
{
    INewUpdateArticleController CreateUpdateArticleController();

    void SetUpdatedArticles(IReadOnlyList<UpdatedDeviceArticles> updatedArticles);

    /// <summary>When set, the repair takes the successor product's articles (every implementation holds it; 142's views set it).</summary>
    bool UseSuccessorProductInfo { get; set; }
}
