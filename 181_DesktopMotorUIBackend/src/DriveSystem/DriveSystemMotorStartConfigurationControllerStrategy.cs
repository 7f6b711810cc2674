/*
 * Prepares a start configuration for the motor of a drive system. StartCalc picks the base-type
 * order number and the motor product data id out of its untyped arguments before handing over to
 * the base class. GetInputData builds a geared-motor start-config input for the axis from that id.
 * GetStateOfInputs stays Uninitialized until a motor, the order number and the id are all present.
 */
#nullable enable

using System.Globalization;
using System.Linq;
using Desktop.Motor.UI.Backend.Common;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.General;
using Shared.Common.ApplicationServices.General.SS_StartConfiguration;
using Shared.Common.ApplicationServices.General.ConfigurationCommons.Enums;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainServices.Commons.UpdateArticle;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Common.Infrastructure.Globalization;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.MechanicalBrake;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.DomainServices.UpdateArticles.ConfigInputBuilder;
using Shared.Motor.Infrastructure.Adapter.Interfaces;
using Shared.Motor.Infrastructure.Interfaces.Factories;

namespace Desktop.Motor.UI.Backend.DriveSystem;

/// <summary><seealso cref="Desktop.Motor.UI.Backend.Factories"/></summary>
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
    /// <summary>
    /// Builds the config input in GetInputData from the axis id, the stored data id and the
    /// culture.
    /// </summary>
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
        // SingleOrDefault gives null when no string is among the args and throws when there are
        // two or more; for example args ("X", id) set both fields, while args (id) leave the order
        // number null.
        _baseTypeOrderNumber = args.OfType<string>().SingleOrDefault();
        _motorProductDataId = args.OfType<MotorProductDataId>().SingleOrDefault();
        
        // The fields are set before the base call, so any later GetInputData or GetStateOfInputs
        // call sees the new values.
        base.StartCalc(args);
    }

    public override StartConfigurationInput GetInputData()
    {
        var configInput = _configInputBuilderFactory.CreateForGearedMotor4StartConfig(Axis.Id, _motorProductDataId, null, CultureInfo);

        // The use case is fixed to Other for every start configuration built here.
        return new StartConfigurationInput(configInput, ConfigurationUseCase.Other);
    }

    public override ValidationState GetStateOfInputs()
    {
        // The order number only has to be present; GetInputData never reads it.
        if (Motor == null || _baseTypeOrderNumber == null || _motorProductDataId == null)
        {
            return ValidationState.Uninitialized;
        }
            
        return ValidationState.Valid;
    }
}
