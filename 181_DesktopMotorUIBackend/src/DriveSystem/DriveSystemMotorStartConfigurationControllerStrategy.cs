#nullable enable

using System.Globalization;
using System.Linq;
using Siemens.Sizer.Desktop.Motor.UI.Backend.Common;
using Siemens.Sizer.Shared.Axis.Infrastructure.Adapter.Interfaces;
using Siemens.Sizer.Shared.Common.ApplicationServices.General;
using Siemens.Sizer.Shared.Common.ApplicationServices.General.SS_StartConfiguration;
using Siemens.Sizer.Shared.Common.ApplicationServices.General.ConfigurationCommons.Enums;
using Siemens.Sizer.Shared.Common.DomainModel.Commons;
using Siemens.Sizer.Shared.Common.DomainServices.Commons.UpdateArticle;
using Siemens.Sizer.Shared.Common.Infrastructure.Commons;
using Siemens.Sizer.Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Siemens.Sizer.Shared.Common.Infrastructure.Globalization;
using Siemens.Sizer.Shared.Motor.DomainModel;
using Siemens.Sizer.Shared.Motor.DomainModel.MechanicalBrake;
using Siemens.Sizer.Shared.Motor.DomainModel.ProductData;
using Siemens.Sizer.Shared.Motor.DomainServices.UpdateArticles.ConfigInputBuilder;
using Siemens.Sizer.Shared.Motor.Infrastructure.Adapter.Interfaces;
using Siemens.Sizer.Shared.Motor.Infrastructure.Interfaces.Factories;

namespace Desktop.Motor.UI.Backend.DriveSystem;

/// <summary><seealso cref="Siemens.Sizer.Desktop.Motor.UI.Backend.Factories"/></summary>
public class DriveSystemMotorStartConfigurationControllerStrategy : AbstractConfigurationControllerStrategy<
    StartConfigurationInput, StartConfigurationResult>
{
    /// <summary>
    ///     The order number of the base type (= unique selection or final order number)
    /// </summary>
    private string? _baseTypeOrderNumber;

    /// <summary>
    ///     The data id of the base type (= unique selection)
    /// </summary>
    private MotorProductDataId? _motorProductDataId;
    private readonly IConfigInputBuilderFactory _configInputBuilderFactory;

    public DriveSystemMotorStartConfigurationControllerStrategy(
        IAxis axis, 
        IConfigInputBuilderFactory configInputBuilderFactory, 
        CultureInfo cultureInfo) : base(axis, cultureInfo)
    {
        _configInputBuilderFactory = configInputBuilderFactory;
    }

    public override void StartCalc(params object[] args)
    {
        // SingleOrDefault throws if more than one string or more than one data id is passed; none
        // passed leaves the field null.
        _baseTypeOrderNumber = args.OfType<string>().SingleOrDefault();
        _motorProductDataId = args.OfType<MotorProductDataId>().SingleOrDefault();
        
        // The fields must be set before the base call, since GetInputData and GetStateOfInputs
        // read them.
        base.StartCalc(args);
    }

    public override StartConfigurationInput GetInputData()
    {
        // Builds the config input from the stored data id; a null id is passed through as is.
        var configInput = _configInputBuilderFactory.CreateForGearedMotor4StartConfig(Axis.Id, _motorProductDataId, null, CultureInfo);

        return new StartConfigurationInput(configInput, ConfigurationUseCase.Standard);
    }

    public override ValidationState GetStateOfInputs()
    {
        // All three must be present; otherwise the inputs count as not set rather than invalid.
        if (Motor == null || _baseTypeOrderNumber == null || _motorProductDataId == null)
        {
            return ValidationState.NotSet;
        }
            
        return ValidationState.Valid;
    }
}
