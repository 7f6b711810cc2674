/*
 * Wraps a configuration-engine IConfiguration for linear-motor options together with a
 * SearchServiceState. RaiseSelectionChanged receives option value changes. State and result
 * changes have separate events.
 */
using Desktop.Common.UI.Backend.Controller;
using Siemens.Sizer.ConfigurationEngineInterface;

namespace Desktop.Motor.UI.Backend.Interfaces.LinearMotor;

public interface ILinearMotorOptionsController : IController
{
    SearchServiceState State { get; }
    IConfiguration Config { get; }
    void RaiseSelectionChanged(IOption affectedOption, IOptionValue changedOption);
    event EventHandler StateChanged;
    event EventHandler ResultChanged;
    bool IsOperationalDataAvailable();
    void ResetOptions();
}
