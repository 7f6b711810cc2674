/*
 * Shared state for the migration wizard. It keeps the devices being migrated, the services the
 * wizard pages use and the options chosen, and it relays wizard-wide notifications as events.
 * Pages call the Publish and Request methods, which raise the matching event only when someone is
 * subscribed. Changing KeepProfibus raises ClearMigrationResults so that stale results are
 * dropped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Model;
using Cyravex.Base.Text;
using Cyravex.Base.Windows.SelectionTool;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.ComponentModel;
using Cyravex.Windows.Prism.Popup;

namespace Cyravex.SelectionTool.Product.MigrationWizard.Core
{
    public class MigrationWizardModel : NotificationObject
    {
        public event Action<object> ActiveMigrationPageChanged;
        public event Action ClearMigrationResults;
        public event Action<Identifiable[]> MigrationFinished;
        public event Action<MigrationCandidate> SwitchToDeviceType;
        public event Action<IEnumerable<string>, Option> TechnicalCompareRequested;

        private bool _keepProfibus;

        public MigrationWizardModel(
            IEnumerable<Device> devices,
            ISolutionGraph solutionGraph,
            IProductService productService,
            ITextAppComponent textAppComponent,
            IProductApplicationService productApplicationService,
            ILocaleAppComponent localeAppComponent,
            IDeviceFactoryService deviceFactoryService,
            IPopupService popupService) {
            Devices = devices;
            // Wraps each device once and materialises the list, so every enumeration of
            // MigratableDevices yields the same wrapper objects.
            MigratableDevices = devices.Select(device => new MigratableDevice(device)).ToList();
            SolutionGraph = solutionGraph;
            ProductService = productService;
            TextAppComponent = textAppComponent;
            ProductApplicationService = productApplicationService;
            LocaleAppComponent = localeAppComponent;
            DeviceFactoryService = deviceFactoryService;
            PopupService = popupService;
            // Network migration starts enabled, while KeepProfibus starts false from the field
            // default.
            MigrateNetworks = true;
        }

        public IDeviceFactoryService DeviceFactoryService { get; set; }
        public IEnumerable<Device> Devices { get; }

        public bool KeepProfibus
        {
            get { return _keepProfibus; }
            set
            {
                // There is no equality check, so assigning even the same value clears the
                // migration results.
                _keepProfibus = value;
                InvalidateMigrationResults();
            }
        }

        public ILocaleAppComponent LocaleAppComponent { get; set; }
        public IEnumerable<MigratableDevice> MigratableDevices { get; private set; }
        public bool MigrateNetworks { get; set; }
        public IPopupService PopupService { get; set; }
        public IProductApplicationService ProductApplicationService { get; set; }
        public IProductService ProductService { get; private set; }
        public ISolutionGraph SolutionGraph { get; private set; }
        public ITextAppComponent TextAppComponent { get; private set; }

        private void InvalidateMigrationResults()
        {
            // Copying the delegate to a local before the null check keeps the call from failing if
            // the last handler unsubscribes in between. Each raise method below uses the same
            // pattern.
            var handler = ClearMigrationResults;
            if (handler != null)
                handler();
        }

        public void PublishActiveMigrationPageChanged(object newMigrationPage)
        {
            var handler = ActiveMigrationPageChanged;
            if (handler != null)
                handler(newMigrationPage);
        }

        /// <summary>
        /// Called with no arguments, this passes handlers an empty array rather than null.
        /// </summary>
        public void PublishMigrationFinish(params Identifiable[] identifiables)
        {
            var handler = MigrationFinished;
            if (handler != null)
                handler(identifiables);
        }

        public void PublishSwitchToDeviceType(MigrationCandidate newMigrationArea)
        {
            var handler = SwitchToDeviceType;
            if (handler != null)
                handler(newMigrationArea);
        }

        public void RequestTechnicalCompare(IEnumerable<string> mlfbsToCompare, Option listOption)
        {
            var handler = TechnicalCompareRequested;
            if (handler != null)
                handler(mlfbsToCompare, listOption);
        }

        public void ResetEvents()
        {
            // Only MigrationFinished subscribers are removed; handlers of the other four events
            // stay attached.
            MigrationFinished = null;
        }
    }
}
