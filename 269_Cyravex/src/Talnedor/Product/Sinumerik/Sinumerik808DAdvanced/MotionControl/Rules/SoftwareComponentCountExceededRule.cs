/*
 * Raises a warning for an 808D Advanced device that carries more CNC software licenses than its
 * axes beyond the PPU's basic count need. When a device is selected, it builds its own
 * data-provider factory and persistence and loads the filter model. It then compares the license
 * count with the extra axes needed. When decides which devices are visited.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Plugin;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Shared;
using Cyravex.Plugin.MotionControl;
using Cyravex.Rule;
using Cyravex.Talnedor.Product.Sinumerik.Core.Data;
using Cyravex.Talnedor.Product.Sinumerik.Core.Persistence;
using Cyravex.Talnedor.Product.Sinumerik.Sinumerik808DAdvanced.MotionControl.Data;
using Cyravex.Talnedor.Product.Sinumerik.Sinumerik808DAdvanced.MotionControl.Model;
using Cyravex.Talnedor.Product.Sinumerik.Core.Services;

namespace Cyravex.Talnedor.Product.Sinumerik.Sinumerik808DAdvanced.MotionControl.Rules
{
    internal class SoftwareComponentCountExceededRule : BaseDeviceRule
    {
        public SoftwareComponentCountExceededRule()
        {
            RuleType = "Warning";
        }

        private static IEnumerable<AxisType> AxisTypes => Enum.GetValues(typeof(AxisType)).Cast<AxisType>();

        protected override void OnDeviceSelected(Device device)
        {
            var motionControllerAccessorProvider = FactLocator.ResolveGlobal<IMotionControlAccessorProvider>();
            var mcuArticlesService = ProductService;
            var localizationService = new LocalizationService();

            var factory = new SinumerikDataProviderFactory(mcuArticlesService, null, localizationService);
            var persistenceFactory = new PersistenceFactory(device, SolutionGraph, motionControllerAccessorProvider, factory, localizationService, null, null, null);
            var updateHandler = persistenceFactory.CreatePersistence808D();
            var model = updateHandler.LoadFilterSoftwareModel();
            var controllersDataProvider = factory.CreateSinumerik808DataProvider();
            var externallyConnectedAxes = controllersDataProvider.ConnectedAxesCount(device, AxisTypes, motionControllerAccessorProvider);
            // As in the filter model, axes connected on the device override the stored required
            // count whenever there are any.
            var requiredAxes = externallyConnectedAxes > 0 ? externallyConnectedAxes : model.RequiredAxes;
            var defaultModeGroups = controllersDataProvider.BasicAxisCount(model.SelectedPpu);
            var maxCncSoftwares = controllersDataProvider.MaximumTotalAxisCount(model);
            // maxCncSoftwares minus the basic count equals the license count, so the test asks
            // whether licenses exceed extra axes. With a Milling basic of 4 and 5 required, the
            // value is 1, and 2 licenses make 2 > 1, which warns. With 3 required it clamps to 0
            // and any license warns. With no PPU both terms are 0 and nothing is raised.
            var settingAxisCount = requiredAxes - defaultModeGroups;
            if (settingAxisCount < 0) settingAxisCount = 0;
            if (maxCncSoftwares - defaultModeGroups > settingAxisCount)
            {
                ConstraintViolations.Add(new RuleConstraintViolation(device, this));
            }
        }

        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            IterateDevices(d => d.DeviceTypeId == "Sinumerik808DAdvanced");
            MarkAsDone<SoftwareComponentCountExceededRule>();
            return true;
        }
    }
}
