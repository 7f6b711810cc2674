/*
 * Produces the details-and-options part of the printout for the axis's motor. It builds a
 * configuration request from the axis, sends it synchronously through the configuration service,
 * and then appends the option MLFB entries taken from the returned configuration. The result
 * starts as an EmptyConfigurationData placeholder, which is returned unchanged when no request can
 * be built. The gearbox portfolio decides whether a geared-motor or a plain motor input builder is
 * used.
 */
using Desktop.Common.Infrastructure.Commons.Printing;
using Desktop.Common.UI.Printing.Helpers;
using Desktop.Common.UI.Printing.DataCollectors.Interfaces;
using Desktop.Common.UI.Printing;
using Siemens.Sizer.Logging.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.General.SS_GetConfiguration;
using Shared.Common.ApplicationServices.General.ConfigurationCommons.Enums;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainServices.Commons.UpdateArticle;
using Shared.Common.DomainServices.Commons;
using Shared.Motor.ApplicationServices.SS_GetMotorDetails;
using System.Collections.Generic;
using Shared.Motor.Infrastructure.Adapter.Interfaces;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;

using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using Desktop.Motor.Infrastructure.Adapter.Interfaces;

namespace Desktop.Motor.UI.Printing.DataCollector.NonGearedData.ServoMotor;

public class NonGearedMotorConfigurationData : NonGearedMotorDataInitializer, IConfigurationData
{
    private IServiceBase<GetConfigurationInput, GetConfigurationResult> GetConfiguration { get; }

    protected IReadOnlyProject ProjectAdapter { get; }

    public NonGearedMotorConfigurationData(
        IServiceBase<GetMotorDetailsInput, GetMotorDetailsResult> getMotorDetails,
        IServiceBase<GetConfigurationInput, GetConfigurationResult> configurationService,
        IReadOnlyProject projectAdapter,
        IConfigurationResultsProviderFactory configResultsProviderFactory,
        ILoadDataProviderForRotaryMotorsFactory loadDataProviderFactory,
        IFormatHelper formatHelper,
        ISizerLogging logger,
        IReadOnlyAxis axis,
        IConfigInputBuilderFactory configInputBuilderFactory,
        IAuxiliaryInterfacesFactory auxiliaryInterfacesFactory 
        )
        : base(getMotorDetails, configResultsProviderFactory, 
              loadDataProviderFactory, formatHelper, logger, 
              axis, configInputBuilderFactory, 
              auxiliaryInterfacesFactory)
    {
        GetConfiguration = configurationService;
        ProjectAdapter = projectAdapter;
    }

    /// <summary>
    /// Collect Details and options data.
    /// </summary>
    public DetailsAndOptionsData CollectDetailsAndOptions()
    {
        // This placeholder is the return value in every case; when there is no request input, it
        // is returned without options.
        var returnValue = new EmptyConfigurationData(FormatHelper).CollectDetailsAndOptions();
        var getConfigurationInput = CreateGetConfigurationInput();
        if (getConfigurationInput == null)
        {
            return returnValue;
        }
        // RequestSync blocks until the configuration service answers. ConfigurationHelper then
        // converts the options in the returned configuration into MLFB entries, which are appended
        // to the placeholder's list.
        var optionMlfbs = ConfigurationHelper.GetOptionMlfbsFromOptionCollection(
            GetConfiguration.RequestSync(getConfigurationInput).Configuration, FormatHelper);

        returnValue.OptionWMlfbs.AddRange(optionMlfbs);

        return returnValue;
    }

    private GetConfigurationInput CreateGetConfigurationInput()
    {
        // A missing axis, motor or selected base type each returns null, which makes the caller
        // return the empty placeholder.
        if (Axis == null)
        {
            return null;
        }
        var motor = Axis.GetMotor();
        if (motor == null)
        {
            return null;
        }
        // The base type id is only checked for presence; it is not passed into the builder.
        var motorType = motor.GetSelectedBaseTypeDataId();
        if (motorType == null)
        {
            return null;
        }

        var formatCulture = FormatHelper.GetCurrentCulture();
        IConfigInputBuilder builder;
        // Only a direct-gearbox portfolio maps to GearedMotor and uses the geared builder.
        // Non-geared, adapter-gearbox and undefined portfolios all use CreateForMotor. In both
        // calls, the cast gives the null controller-input argument a type.
        if (GetDetailedConfigurationProductType(Axis.GetPortfolioSettings().GetGearBoxForPortfolio()) == DetailedConfigurationProductType.GearedMotor)
        {
            builder = ConfigInputBuilderFactory.CreateForGearedMotor(Axis.Id, (IEnumerable<IConfigInputFromController>)null, formatCulture);
        }
        else
        {
            builder = ConfigInputBuilderFactory.CreateForMotor(Axis.Id, (IEnumerable<IConfigInputFromController>)null, formatCulture);
        }

        // The request is tagged with the Other use case.
        return new GetConfigurationInput(builder, ConfigurationUseCase.Other);
    }

    private static DetailedConfigurationProductType GetDetailedConfigurationProductType(GearboxPortfolio gearboxPortfolio)
    {
        DetailedConfigurationProductType result = DetailedConfigurationProductType.Undefined;
        // The flags are tested in order, so when several are set, the first match wins: non-geared
        // before direct gearbox before adapter gearbox. With none set, the result stays Undefined.
        if (gearboxPortfolio.MotorTypeIsNonGearedMotor)
            result = DetailedConfigurationProductType.NonGearedMotor;
        else if (gearboxPortfolio.MotorTypeIsDirectGearBoxMotor)
            result = DetailedConfigurationProductType.GearedMotor;
        else if (gearboxPortfolio.MotorTypeIsAdapterGearBoxMotor)
            result = DetailedConfigurationProductType.MotorForAdapterGearedMotor;

        return result;
    }
}
