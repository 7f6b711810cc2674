/*
 * Reports whether the configuration service is busy, and the configuration it produced.
 */
using Siemens.Sizer.ConfigurationEngineInterface;

namespace Desktop.Motor.UI.Backend
{
    public interface IConfigurationController
    {
        bool ServiceIsBusy { get; }
        IConfiguration ServiceResult { get; }
    }
}
