/*
 * Creates a single STEP 7 software device when either the Step7 or the Step7Safety software group
 * requires one, so selecting both still yields one device built from the model's graph path
 * values.
 */
using Cyravex.SelectionTool.Product.PlantConfigurator.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.ValueObjects;
using System.Linq;

namespace Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation.DeviceBuilder
{
    internal class Step7DeviceCreator : DeviceCreator
    {
        public Step7DeviceCreator(ResultCalculatorBase resultCalculator, CompositionToProjectMapping compositionToProjectMapping, DeviceCollector deviceCollector)
            : base(resultCalculator, compositionToProjectMapping, deviceCollector) { }

        public override void CreateDevices(IResultWorker worker)
        {
            var haveStep7 = HaveToCreateDeviceForSoftwareGroup("Step7");
            var haveStep7Safety = HaveToCreateDeviceForSoftwareGroup("Step7Safety");

            if (!haveStep7 && !haveStep7Safety)
            {
                return;
            }

            var graphPathValues = GraphPathValueHelper.CreateGraphPathValuesStep7(Model).ToList();
            var project = GetProjectForControl();

            CreateSoftwareDevice(graphPathValues, "STEP7V20", project);
        }
    }
}
