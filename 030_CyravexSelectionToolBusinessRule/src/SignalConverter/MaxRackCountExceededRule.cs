using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.Base;
using System.Linq;

namespace Cyravex.SelectionTool.Business.Rules.SignalConverter;
    /// <summary>
    /// Rule to check for errors in the SignalConverter
    /// Max rack count for device system is exceeded.
    /// </summary>
    public class MaxRackCountExceededRule : PureBaseDeviceRule
    { /// <summary>
      /// Initializes a new instance of the <see cref="MaxRackCountExceededRule"/> class.
      /// </summary>
        public MaxRackCountExceededRule()
        {
            RuleType = RuleTypes.Error;
        }

        /// <summary>
        /// Adds violation for device system if the count of racks exceeds the maximum rack count of the product service
        /// </summary>
        /// <param name="deviceGraph">Subgraph including the checked device.</param>
        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
            Device dalrilinRelaisDevice = GetDevice(deviceGraph);
            // Despite its name this is the current rack count. Example: 3 racks against a
            // MaxRackCount of 2 gives a violation; 2 racks passes.
            var maxCountOfRacks = deviceGraph.GetArticlesUnplugged<Rack>(dalrilinRelaisDevice).Count();
            // The limit is read from the DalrilinRelais article, not from the device, so every
            // device shares one limit.
            var maxRackCountPropertyValue = ProductService.GetArticlePropertyValue("DalrilinRelais", "MaxRackCount");

            if (maxCountOfRacks <= maxRackCountPropertyValue.AsInt())
            {
                return;
            }

            // As an error it retracts the device and graph, so later rules skip this
            // configuration.
            ConstraintViolations.Add(new RuleConstraintViolation{ Object = dalrilinRelaisDevice, Rule = this});
            FactLocator.Retract(dalrilinRelaisDevice);
            FactLocator.Retract(deviceGraph);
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
