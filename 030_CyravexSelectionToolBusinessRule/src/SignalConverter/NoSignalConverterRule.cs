using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.Base;
using System.Linq;

namespace Cyravex.SelectionTool.Business.Rules.SignalConverter;

/// <summary>
/// Rule to check for errors in the SignalConverter
/// No module connected to the device.
/// </summary>
public class NoSignalConverterRule : PureBaseDeviceRule
    {
    /// <summary>
    /// Initializes a new instance of the <see cref="NoSignalConverterRule"/> class.
    /// </summary>
    public NoSignalConverterRule()
        {
            RuleType = RuleTypes.Warning;
        }

        /// <summary>
        /// Adds violation for device system if no module is plugged in its racks
        /// </summary>
        /// <param name="deviceGraph">Subgraph including the checked device.</param>
        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
            Device dalrilinRelaisDevice = GetDevice(deviceGraph);
            // Returning on null adds no warning for a graph without a device.
            if (dalrilinRelaisDevice == null)
            return;
        
        // Modules are gathered over every rack; a device with no racks also counts as empty and
        // gets the warning.
        var modulesInDevice = deviceGraph.GetArticlesUnplugged<Rack>(dalrilinRelaisDevice).SelectMany(rack => rack.GetPluggedModules(deviceGraph));

        if (modulesInDevice.Any())
        {
            return;
        }

        // As a warning this does not retract facts; the device name fills the message.
        ConstraintViolations.Add(new RuleConstraintViolation
            {
                Object = dalrilinRelaisDevice,
                Rule = this,
                InvolvedObjects = new object[] { dalrilinRelaisDevice.Name }
            });
        }

        /// <summary>
        /// Check for error messages.
        /// </summary>
        /// <returns>Returns true if base rule is ok and a DalrilinRelais device is in the solution, false if not</returns>
        public override bool When()
        {
            return (base.When() &&
                    IterateDevices(d => "DalrilinRelais" == d.DeviceTypeId));
        }
    }
