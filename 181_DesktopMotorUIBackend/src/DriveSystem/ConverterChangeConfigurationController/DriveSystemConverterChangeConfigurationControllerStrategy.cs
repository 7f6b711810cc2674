/*
 * Builds the input for a converter configuration change from the arguments of the most recent
 * StartCalc call. The option, option value and order numbers are kept in fields, and GetInputData
 * combines them with a config context read from the axis and with the culture. GetStateOfInputs
 * reports Uninitialized until those fields are filled. StartCalc stores them before calling the
 * base StartCalc, so they are in place for whatever the base does next.
 */
using Desktop.Motor.UI.Backend.Common;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.DomainServices.Commons.ConfigurationEngine;
using Siemens.Sizer.ConfigurationEngineInterface.Implementation;
using Shared.Common.Infrastructure.Commons;
using System.Linq;
using System.Globalization;

namespace Desktop.Motor.UI.Backend.DriveSystem.ConverterChangeConfigurationController;

public class DriveSystemConverterChangeConfigurationControllerStrategy : AbstractConfigurationControllerStrategy<
    ChangeConfigurationInput, ChangeConfigurationResult>
{
    /// <summary>
    /// These three fields are set only by StartCalc. Each call overwrites all three, and a type
    /// absent from the arguments becomes null.
    /// </summary>
    private Siemens.Sizer.ConfigurationEngineInterface.IOrderNumbers  _orderNumbers;
    private Siemens.Sizer.ConfigurationEngineInterface.IOption         _option;
    private Siemens.Sizer.ConfigurationEngineInterface.IOptionValue    _optionValue;
    
    public DriveSystemConverterChangeConfigurationControllerStrategy(IAxis axis, CultureInfo cultureInfo) : base(axis, cultureInfo)
    {
    }

    public override ChangeConfigurationInput GetInputData()
    {
        Siemens.Sizer.ConfigurationEngineInterface.IConfigContext? configContext = null;
        if (Axis != null)
        {
            // Without an axis, the input carries a null config context instead of failing here.
            configContext = new ConfigContext(Axis.GetDriveSystemConverterConfigContextParameters());
        }
        
        ChangeConfigurationInput getConfigurationInput = new(configContext,
                                                             _orderNumbers,
                                                             CultureInfo,
                                                             _option,
                                                             _optionValue);
        
        return getConfigurationInput;
    }

    public override ValidationState GetStateOfInputs()
    {
        // Example: a NumericUpDown option with order numbers and a motor is Valid without an
        // option value. Any other render type also needs an option value.
        if (Motor == null 
            || _option == null
            || _orderNumbers == null
            || (_option.RenderType != Siemens.Sizer.ConfigurationEngineInterface.RenderTypes.NumericUpDown &&
                _optionValue == null))
        {
            return ValidationState.Uninitialized;
        }

        return ValidationState.Valid;
    }
    
    
    public override void StartCalc( params object[] args)
    {
        // SingleOrDefault throws InvalidOperationException when two arguments match the same
        // interface. An object that implements several of these interfaces fills each matching
        // field.
        _option      = args.SingleOrDefault(x => x is Siemens.Sizer.ConfigurationEngineInterface.IOption)      as Siemens.Sizer.ConfigurationEngineInterface.IOption;
        _optionValue = args.SingleOrDefault(x => x is Siemens.Sizer.ConfigurationEngineInterface.IOptionValue) as Siemens.Sizer.ConfigurationEngineInterface.IOptionValue;
        _orderNumbers = args.SingleOrDefault(x => x is Siemens.Sizer.ConfigurationEngineInterface.IOrderNumbers) as Siemens.Sizer.ConfigurationEngineInterface.IOrderNumbers;

        base.StartCalc(args);
    }
}
