/*
 * Gathers option entries for the details-and-options section of the print for an adapter-geared
 * motor. Motor options are gathered first, then adapter-gearbox options, both requested
 * synchronously through the same configuration service and converted by ConfigurationHelper. Each
 * request input is built only when the axis, its motor and a selected base-type id exist;
 * otherwise the input is null and the collector returns what it has gathered so far. The result
 * always starts from the empty-configuration data, so callers get a usable object even when
 * nothing could be requested.
 */
using System.Collections.Generic;
using Desktop.Common.Infrastructure.Commons.Printing;
using Desktop.Common.UI.Printing.DataCollectors.Interfaces;
using Desktop.Common.UI.Printing.Helpers;
using Desktop.Motor.Infrastructure.Adapter.Interfaces;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.General.ConfigurationCommons.Enums;
using Shared.Common.ApplicationServices.General.SS_GetConfiguration;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainServices.Commons.UpdateArticle;
using Shared.Motor.ApplicationServices.SS_GetAdapterGearedMotorDetails;
using Shared.Motor.ApplicationServices.SS_GetGearedMotorDetails;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Siemens.Sizer.Logging.Interfaces;

namespace Desktop.Motor.UI.Printing.DataCollector.AdapterGeared.ServoMotor.AdapterSimoGear;

public class GearedMotorConfigurationData : GearedMotorDataInitializer, IConfigurationData, IDataInitialize
{
    /// <summary>
    /// The single configuration service used for both the motor request and the gearbox request.
    /// </summary>
    private IServiceBase<GetConfigurationInput, GetConfigurationResult> GetConfiguration { get; }
    protected IReadOnlyProject ProjectAdapter { get; }


    public GearedMotorConfigurationData(
        IConfigurationResultsProviderFactory configResultsProviderFactory,
        IServiceBase<GetConfigurationInput, GetConfigurationResult> getConfiguration,
        IReadOnlyProject projectAdapter,
        IServiceBase<GetAdapterGearedMotorDetailsInput, GetAdapterGearedMotorDetailsResult> detailsService,
        ILoadDataProviderForRotaryMotorsFactory loadDataProviderFactory,
        IFormatHelper formatHelper,
        ISizerLogging logger, IReadOnlyAxis axis, IConfigInputBuilderFactory configInputBuilderFactory,
        IAuxiliaryInterfacesFactory auxiliaryInterfacesFactory)
        : base(
            configResultsProviderFactory,
            detailsService,
            loadDataProviderFactory,
            formatHelper,
            logger,
            axis, configInputBuilderFactory, auxiliaryInterfacesFactory)
    {
        GetConfiguration = getConfiguration;
        ProjectAdapter = projectAdapter;
    }

    /// <summary>
    /// Options are appended in order: motor first, then gearbox. If the motor step fails, the
    /// gearbox is never queried. If the gearbox step fails, the motor options already added are
    /// kept.
    /// </summary>
    public DetailsAndOptionsData CollectDetailsAndOptions()
    {
        var dao = new EmptyConfigurationData(FormatHelper).CollectDetailsAndOptions();
        var getMLFBInput = CreateGetMotorConfigurationInput();
        if (getMLFBInput == null)
        {
            return dao;
        }

        var motorARTResult = GetConfiguration.RequestSync(getMLFBInput);
        if (motorARTResult?.Configuration == null)
        {
            // The null-conditional call lets this run without a logger. Either way, the
            // empty-based data gathered so far is returned.
            Logger?.Warning("Could not parse details and options. Configuration's result is NULL");
            return dao;
        }

        var optionWMlfbs = ConfigurationHelper.GetOptionMlfbsFromOptionCollection(motorARTResult.Configuration, FormatHelper);
        dao.OptionWMlfbs.AddRange(optionWMlfbs);


        // Code related to gear
        var gearInputMlfb = CreateGetGearBoxConfigurationInput();
        if (gearInputMlfb == null)
        {
            return dao;
        }

        var gearArtResult = GetConfiguration.RequestSync(gearInputMlfb);
        if (gearArtResult?.Configuration == null)
        {
            Logger?.Warning("Could not parse details and options. Configuration's result is NULL");
            return dao;
        }

        var gearOptionWMlfbs = ConfigurationHelper.GetOptionMlfbsFromOptionCollection(gearArtResult.Configuration, FormatHelper);
        dao.OptionWMlfbs.AddRange(gearOptionWMlfbs);

        return dao;
    }

    /// <summary>
    /// Returns null rather than throwing for a missing axis, motor or base type, which signals the
    /// caller to fall back to the empty data.
    /// </summary>
    private GetConfigurationInput CreateGetMotorConfigurationInput()
    {
        if (Axis == null)
        {
            return null;
        }

        var motor = Axis.GetMotor();
        if (motor == null)
        {
            return null;
        }

        // Without a selected base-type id there is no motor configuration to ask for.
        if (motor.GetSelectedBaseTypeDataId() == null)
        {
            return null;
        }

        // The configuration input is built for this axis in the current culture, with the second
        // argument left null.
        var configInput = ConfigInputBuilderFactory.CreateForMotor(Axis.Id, null, FormatHelper.GetCurrentCulture());
        var input = new GetConfigurationInput(configInput,ConfigurationUseCase.Other);
        return input;
    }

    /// <summary>
    /// Uses the same guards as the motor input; only the builder call differs, creating the input
    /// for the adapter gearbox.
    /// </summary>
    private GetConfigurationInput CreateGetGearBoxConfigurationInput()
    {
        if (Axis == null)
        {
            return null;
        }

        var motor = Axis.GetMotor();
        if (motor == null)
        {
            return null;
        }

        if (motor.GetSelectedBaseTypeDataId() == null)
        {
            return null;
        }

        var configInput = ConfigInputBuilderFactory.CreateForAdapterGearbox(Axis.Id, null, FormatHelper.GetCurrentCulture());
        var input = new GetConfigurationInput(configInput,ConfigurationUseCase.Other);
        return input;
    }

    /// <summary>
    /// Maps the gearbox portfolio flags to a product type, checked in order: non-geared, direct
    /// gearbox, adapter gearbox. The first true flag wins, so if both gearbox flags are set the
    /// result is GearedMotor. With no flag set the result is Undefined.
    /// </summary>
    private static DetailedConfigurationProductType GetDetailedConfigurationProductType(GearboxPortfolio gearboxPortfolio)
    {
        var type = DetailedConfigurationProductType.Undefined;
        if (gearboxPortfolio.MotorTypeIsNonGearedMotor)
        {
            type = DetailedConfigurationProductType.NonGearedMotor;
        }
        else if (gearboxPortfolio.MotorTypeIsDirectGearBoxMotor)
        {
            type = DetailedConfigurationProductType.GearedMotor;
        }
        else if (gearboxPortfolio.MotorTypeIsAdapterGearBoxMotor)
        {
            type = DetailedConfigurationProductType.MotorForAdapterGearedMotor;
        }

        return type;
    }
}
