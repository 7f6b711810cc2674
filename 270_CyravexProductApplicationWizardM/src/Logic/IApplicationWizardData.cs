/*
 * Contract that supplies the wizard's selectable data: CPUs per controller type, memory cards per
 * CPU, and power supply product lines per input voltage. It also gives default names and types for
 * new controllers and power supplies.
 */
using System.Collections.Generic;
using Cyravex.Product.ApplicationWizard.Modules.Configurator.Models;

namespace Cyravex.Product.ApplicationWizard.Modules.Configurator.Logic;

internal interface IApplicationWizardData
{
    IEnumerable<string> Cpus(ControllerType controllerType);

    string DefaultControllerName(int index);

    ControllerType DefaultControllerType();

    string DefaultPowerSupplyName();

    IEnumerable<ControllerType> GetControllerTypes();

    IEnumerable<string> MemoryCards(string cpu);
    IEnumerable<PowerSupplyProductLine> PowerSupplyProductLines(PowerSupplyInputVoltageType voltageType);
}
