/*
 * Raises a warning violation for any "Sinumerik808DAdvanced" device whose axis count is above the
 * largest total axis count allowed for the saved filter model. When first defers to the base
 * check, then hands matching devices to IterateDevices and marks this rule done. OnDeviceSelected
 * handles one device. It builds a persistence object and a data provider around that device and
 * counts its connected axes of every type. When no axes are connected, it uses the required axes
 * from the saved filter model instead.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Plugin;
using Cyravex.Plugin.MotionControl;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Talnedor.Product.Sinumerik.Core.Data;
using Cyravex.Talnedor.Product.Sinumerik.Core.Persistence;
using Cyravex.Talnedor.Product.Sinumerik.Core.Services;
using Cyravex.Talnedor.Product.Sinumerik.Sinumerik808DAdvanced.MotionControl.Data;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.Talnedor.Product.Sinumerik.Sinumerik808DAdvanced.MotionControl.Rules
{
    internal class ConnectedAxisCountExceededRule : BaseDeviceRule
    {
        public ConnectedAxisCountExceededRule()
        {
            RuleType = "Warning";
        }

        /// <summary>
        /// Lists every member of AxisType, so the connected count covers all axis types. The list
        /// is rebuilt on each access.
        /// </summary>
        private static IEnumerable<AxisType> AxisTypes => Enum.GetValues(typeof(AxisType)).Cast<AxisType>();

        protected override void OnDeviceSelected(Device device)
        {
            var accessorProvider = FactLocator.ResolveGlobal<IMotionControlAccessorProvider>();

            var localizationService = new LocalizationService();
            var sinumerikDataProviderFactory = new SinumerikDataProviderFactory(ProductService, null, localizationService);

            var persistenceFactory = new PersistenceFactory(device, SolutionGraph, accessorProvider, sinumerikDataProviderFactory, localizationService, null, null, null);
            var persistence808D = persistenceFactory.CreatePersistence808D();

            var filterModel = persistence808D.LoadFilterSoftwareModel();

            var sinumerikDataProvider = sinumerikDataProviderFactory.CreateSinumerik808DataProvider();

            var connectedAxisCount = sinumerikDataProvider.ConnectedAxesCount(device, AxisTypes, accessorProvider);
            var requiredAxesCount = persistence808D.LoadFilterSoftwareModel().RequiredAxes;
            // Connected axes take precedence, and the user's RequiredAxes stand in only when the
            // connected count is zero or below. Example: 0 connected, RequiredAxes 4 and a maximum
            // of 3 gives 4 > 3, which is a violation.
            var availableAxisCount = connectedAxisCount > 0 ? connectedAxisCount : requiredAxesCount;

            var totalAxisCount = sinumerikDataProvider.MaximumTotalAxisCount(filterModel);
            // Only a failure leaves a record here, because this rule adds no conformity when a
            // device passes.
            if (availableAxisCount > totalAxisCount)
            {
                ConstraintViolations.Add(new Rule.RuleConstraintViolation(device, this));
            }
        }

        public override bool When()
        {
            if (!base.When()) return false;

            // Restricts the check to devices whose type id is exactly "Sinumerik808DAdvanced".
            IterateDevices(d => d.DeviceTypeId == "Sinumerik808DAdvanced");

            MarkAsDone<ConnectedAxisCountExceededRule>();

            return true;
        }
    }
}
