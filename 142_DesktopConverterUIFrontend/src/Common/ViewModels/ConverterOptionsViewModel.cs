/*
 * Abstract base for converter option view models on an axis. It forwards the configuration
 * services, pop-up service, strategies and helpers to BaseOptionsViewModel and answers that
 * class's base-type and database checks for the converter. Both checks look up a converter data
 * checker by the axis id through ConverterDataFactory. They return true only when the axis, the
 * factory and the checker are present and the checker answers true.
 */
using System.Globalization;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Common.UI.Controls.SizerPluginPopUpService;
using Desktop.Common.UI.Frontend.ViewModels;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.General.SS_GetConfiguration;
using Shared.Common.ApplicationServices.General.SS_StartConfiguration;
using Shared.Common.DomainServices.Commons.ConfigurationEngine;
using Shared.Common.Infrastructure.Commons.Help;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Converter.Infrastructure.Factories.Interfaces;
using Siemens.Sizer.Logging.Interfaces;

namespace Desktop.Converter.UI.Frontend.Common.ViewModels;

public abstract class ConverterOptionsViewModel : BaseOptionsViewModel
{
    /// <summary>
    /// Only its Id is used, as the key for looking up the converter data checker.
    /// </summary>
    private readonly IReadOnlyAxis _axis;

    public IConverterDataFactory ConverterDataFactory { get; }

    protected ConverterOptionsViewModel(IReadOnlyAxis axis, IServiceBase<GetConfigurationInput, GetConfigurationResult> getConfigurationService, IServiceBase<ChangeConfigurationInput, ChangeConfigurationResult> changeConfigurationService, IServiceBase<StartConfigurationInput, StartConfigurationResult> startConfigurationService, ISizerPluginPopUpService popupService, IExpanderStateStoreDevice expanderStateStoreDevice, IConverterDataFactory converterDataFactory, IGetConfigurationControllerStrategy getConfigurationControllerStrategy, IChangeConfigurationControllerStrategy changeConfigurationControllerStrategy, IResetOptionsControllerStrategy resetOptionsControllerStrategy, IConfigHelpDataFactory configurationHelpFactory, CultureInfo cultureInfo, IRepairConfigController repairConfigController, ISizerLogger logger)
        : base(getConfigurationService, changeConfigurationService, startConfigurationService, popupService, expanderStateStoreDevice, getConfigurationControllerStrategy,
            changeConfigurationControllerStrategy, resetOptionsControllerStrategy, configurationHelpFactory, cultureInfo, repairConfigController, logger)
    {
        _axis = axis;
        // Set for every converter options view model before any derived constructor body runs.
        ShowNoItemSelected = false;

        ConverterDataFactory = converterDataFactory;
    }

    protected override bool IsBaseTypeSelected()
    {
        // The checker is fetched anew on each call rather than stored, and comparing with true
        // turns a null result into false.
        return _axis is not null && ConverterDataFactory?.GetConverterDataChecker(_axis.Id)?.IsBaseTypeSelected() == true;
    }

    protected override bool IsAvailableInDatabase()
    {
        // Any null along the chain gives false rather than throwing, as in
        // IsBaseTypeSelected.
        return _axis is not null && ConverterDataFactory?.GetConverterDataChecker(_axis.Id)?.IsAvailableInDatabase() == true;
    }
}
