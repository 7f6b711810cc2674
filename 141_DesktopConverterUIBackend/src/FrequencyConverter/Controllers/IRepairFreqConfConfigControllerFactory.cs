// The frequency converter's repair-configuration factory under the contract 190 registers it by; missing from the first commit.
using Desktop.Common.UI.Backend.Controller;

namespace Desktop.Converter.UI.Backend.FrequencyConverter.Controllers;

public interface IRepairFreqConfConfigControllerFactory : IRepairConfigControllerFactory
{
}
