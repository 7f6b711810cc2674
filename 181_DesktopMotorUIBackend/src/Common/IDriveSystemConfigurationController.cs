/*
 * Exposes separate motor and converter configuration results, each with its own change event, plus
 * a read-only search state; RaiseInputChanged passes untyped arguments in.
 */
using System;

using Desktop.Common.UI.Backend.Controller;

using Siemens.Sizer.ConfigurationEngineInterface;

namespace Desktop.Motor.UI.Backend.Common
{
    public interface IDriveSystemConfigurationController : IController
    {
        event EventHandler MotorConfigurationResultChanged;
        event EventHandler ConverterConfigurationResultChanged;
        event EventHandler StateChanged;

        SearchServiceState State { get; }

        IConfiguration MotorConfiguration { get; }
        IConfiguration ConverterConfiguration { get; }

        void RaiseInputChanged(params object[] args);
    }
}
