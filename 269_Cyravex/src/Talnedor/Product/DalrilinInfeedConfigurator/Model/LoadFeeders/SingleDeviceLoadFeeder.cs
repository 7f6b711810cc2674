/*
 * Adapts a single Device to the load feeder base. The device is the only member of
 * DevicesOfFeeder, carries the infeed assignment, and supplies the id and display name. Subclasses
 * still provide ContactorCount and the slot calculation.
 */
using System.Collections.Generic;
using Cyravex.Business.Model;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections;


namespace Cyravex.Talnedor.Product.DalrilinInfeedConfigurator.Model.LoadFeeders
{
    internal abstract class SingleDeviceLoadFeeder : LoadFeederBase
    {
        protected SingleDeviceLoadFeeder(Device loadFeederDevice, ISolutionGraph solutionGraph, IProductService productService, ICompatibilityChecker compatibilityChecker)
            : base(solutionGraph, productService, compatibilityChecker)
        {
            LoadFeederDevice = loadFeederDevice;
        }

        protected Device LoadFeederDevice { get; }

        public override string Id => LoadFeederDevice.Id;
        public override string DisplayName => LoadFeederDevice.Name;
        protected override IBusinessObject BusinessObjectForAssignmentProperty => LoadFeederDevice;
        /// <summary>
        /// Yields just this device, so every module query in the base sees only its articles.
        /// </summary>
        protected override IEnumerable<Device> DevicesOfFeeder => LoadFeederDevice.Yield();
    }
}
