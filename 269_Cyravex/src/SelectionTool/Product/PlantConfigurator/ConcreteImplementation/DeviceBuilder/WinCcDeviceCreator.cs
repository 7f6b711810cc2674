/*
 * Creates a WinCC software device, but only when the WinCc software group needs one and the WinCC
 * engineering-system option is both visible and selected. Graph path values are built from the
 * model and product service, then passed with a fixed device key and the control project to the
 * shared base creation routine.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Collections.Generic;
using Cyravex.SelectionTool.Product.PlantConfigurator.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine.ValueObjects;

namespace Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation.DeviceBuilder
{
    internal class WinCcDeviceCreator : DeviceCreator
    {
        public WinCcDeviceCreator(ResultCalculatorBase resultCalculator, CompositionToProjectMapping compositionToProjectMapping, DeviceCollector deviceCollector)
            : base(resultCalculator, compositionToProjectMapping, deviceCollector)
        {
        }

        public override void CreateDevices(IResultWorker worker)
        {
            // Returns early, before the model option is even read.
            if(!HaveToCreateDeviceForSoftwareGroup("WinCc"))
            {
                return;
            }

            var selectWinCc = SoftwareStructureHelper.GetSelectEngineeringSystemOptionWinCc(Model);

            // A hidden option that is still set to true creates nothing, because both checks must
            // pass.
            if (!selectWinCc.Visible || !selectWinCc.ValueIsEqualTo(true))
            {
                return;
            }

            // ToList evaluates the sequence once, before it is handed on.
            var graphPathValues = GraphPathValueHelper.CreateGraphPathValuesWinCc(Model, ServiceWrapper.ProductService).ToList();
            var projectForControl = GetProjectForControl();

            CreateSoftwareDevice(
                graphPathValues,
                "WinCCV20",
                projectForControl);
        }
    }
}
