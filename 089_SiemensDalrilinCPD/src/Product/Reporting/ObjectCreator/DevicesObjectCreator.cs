/*
 * Builds a report table listing the articles of one load feeder: a title row, the electrical load
 * row, and, when the control devices group passes the status check, rows for the switching,
 * protection and soft-starter devices plus accessory articles. CreateDevicesTable stores the
 * control devices group and its parent group in fields that every private Add method reads
 * afterwards, so those methods only work inside that call once the fields are set. Each device row
 * is followed by rows for the other articles on the device found for its feeder role. When no such
 * device is found, the control group's devices are searched by order number instead. Article rows
 * are repeated once per unit of the article's Count.
 */
namespace Siemens.Dalrilin.CPD.Product.Reporting.ObjectCreator
{
    using System.Collections.Generic;
    using Siemens.Dalrilin.CPD.Product.Objects.Accessories;
    using System.Globalization;
    using System.Linq;
    using Product.Reporting.ResourcesHelper;
    using Siemens.Dalrilin.CPD.Common;
    using Cyravex.Plugin;
    using Cyravex.Plugin.Product.LoadFeeder;
    using ObjectCreator.Interfaces;
    using Siemens.Dalrilin.CPD.Common.LoadFeederConfig;
    using Product.Common;

    /// <summary>
    /// Class to create reporting objects for the load feeder devices.
    /// </summary>
    internal class DevicesObjectCreator :ObjectCreatorBase,IDevicesObjectCreator
    {
        /// <summary>
        /// Supplies the article lists for mounting kits, wiring kits, terminal blocks, link modules
        /// and standalone supports, each read from the load feeder group.
        /// </summary>
        private readonly IAccessoriesCreators m_AccessoriesCreators;

        /// <summary>
        /// Set on every CreateDevicesTable call, replacing the previous call's group; the row
        /// builders and the order-number fallback search read it.
        /// </summary>
        private IReadOnlyGroup m_ControlDevicesGroup;

        /// <summary>
        /// Parent of the control devices group: its first device provides the load model, and the
        /// accessory creators read from it; when null, AddCpdAccessories adds nothing.
        /// </summary>
        private IReadOnlyGroup m_LoadFeederGroup;


        /// <summary>
        /// Creates a new instance of the DevicesObjectCreator class.
        /// </summary>
        /// <param name="service">The CPD services.</param>
        /// <param name="accessoriesCreators">The accessories creators.</param>
        /// <param name="cpdService">The CPD service.</param>
        public DevicesObjectCreator(ICpdServiceContainer service,IAccessoriesCreators accessoriesCreators,ICpdService cpdService)
          :base(service,cpdService)
        {
            m_AccessoriesCreators = accessoriesCreators;
        }

        /// <summary>
        /// Creates the devices table related to load feeder.
        /// </summary>
        /// <param name="service">The CPD services.</param>
        /// <param name="controlDevicesGroup">The control devices group.</param>
        public TableReportingObject CreateDevicesTable(ICpdServiceContainer service,IReadOnlyGroup controlDevicesGroup)
        {
            // Null inputs yield a null table rather than an empty one, so callers must check the
            // result.
            if (service == null || controlDevicesGroup == null)
            {
                return null;
            }
            
            m_ControlDevicesGroup = controlDevicesGroup;
            m_LoadFeederGroup = controlDevicesGroup?.GetParent();
            // First() throws on an empty sequence, so the parent group must hold at least one
            // device; only the first device's load is reported.
            var device = m_LoadFeederGroup?.GetDevices().First();
            var loadModel = GetElectricalLoad(device);

            // The two column headers are fixed strings, while the section name is looked up
            // through the text provider.
            var table = new TableReportingObject
            {
                Header1 = "Settings",
                Header2 = "Value",
                SettingsName = CpdService?.TextProvider.GetText("Report_Section_Headline_LoadFeederArticles"),
            };

            // These four localized titles form the first row, matching the column order of every
            // later row: type, order number, display name, manufacturer.
            var item = CpdService?.TextProvider.GetText("Item");
            var orderNumber = CpdService?.TextProvider.GetText("OrderNumber");
            var displayName = CpdService?.TextProvider.GetText("DisplayName");
            var manufacturer = CpdService?.TextProvider.GetText("Manufacturer");

            // Titles
            table.Rows.Add(CreateTableRowReportingObject(item, orderNumber, displayName, manufacturer));
            // The load row, when present, always comes directly after the title row and before any
            // feeder device rows.
            CreateTableLoad(loadModel, table);

            // If the status check fails, the table holds only the title row and, if present, the
            // load row.
            if (ControlDeviceStatus.CheckIfControlsGroupIsOk(service.Backend.StatusCalculationService,m_ControlDevicesGroup))
            {
                CreateTableFeeder(table);
            }
            
            return table;
        }

        private void CreateTableLoad(ICpdElectricalLoad loadModel, TableReportingObject table)
        {
            if (loadModel != null)
            {
                 table?.Rows.Add(CreateRowLoad(loadModel));
            }
        }

        /// <summary>
        /// The call order fixes the row order in the report: contactors, overload, short-circuit
        /// limiter, short-circuit protection, soft starter, then mounting and wiring kit articles.
        /// </summary>
        private void CreateTableFeeder(TableReportingObject table)
        {
            AddContactors(table);
            AddOverloadProtection(table);
            AddShortCircuitLimiterDevice(table);
            AddShortCircuitProtectionDevice(table);
            AddSoftStarterDevice(table);

            AddCpdAccessories(table,m_AccessoriesCreators.MountingKitCreator);
            AddCpdAccessories(table,m_AccessoriesCreators.WiringKitCreator);
        }

        private void AddSoftStarterDevice(TableReportingObject table)
        {
            var feeder = GetFeeder(m_ControlDevicesGroup);

            // A soft starter row is added only for loads of type PowerSupply; the IEC and UL
            // checks are independent, so a feeder implementing both interfaces gets two rows.
            if (feeder?.AssociatedLoad?.LoadType == CpdElectricalLoadType.PowerSupply && feeder is IFeederIec feederIec)
            {
                table.Rows.Add(CreateRow(feederIec.SoftStarterDevice));
            }
            
            if (feeder?.AssociatedLoad?.LoadType == CpdElectricalLoadType.PowerSupply && feeder is IFeederUl feederUl)
            {
                table.Rows.Add(CreateRow(feederUl.SoftStarterDevice));
            }
        }

        private void AddContactors(TableReportingObject table)
        {
            var feeder = GetFeeder(m_ControlDevicesGroup);
            var count = feeder.SwitchingDevices?.Count();
            // Count is null when SwitchingDevices is null; 1 selects a single main contactor, 2 a
            // main plus reversing contactor, 3 main, delta and star contactors, and any other
            // count (0, 4, ...) adds no contactor rows.
            if (count != null)
            {
                switch (count)
                {
                    case 1:
                        AddSingleContactor(feeder, table);
                        break;
                    case 2:
                        AddReversingContactors(feeder, table);
                        break;
                    case 3:
                        AddStarDeltaContactors(feeder, table);
                        break;
                    default: return;
                }
            }
        }

        private void AddShortCircuitLimiterDevice(TableReportingObject table)
        {
            var feeder = GetFeeder(m_ControlDevicesGroup);
            var device = feeder?.ShortCircuitLimiterDevice;

            if (device != null)
            {
                table.Rows.Add(CreateRow(device));

                // The device holding the short-circuit limiter role in the IEC main circuit
                // environment, or null, in which case AddAccessories falls back to the
                // order-number search.
                var shortCircuitLimiterDevice = CpdService?.CpdDataProvider?.MainCircuitEnvironmentIec.GetFeederDevices(m_ControlDevicesGroup, FeederRole.ShortCircuitLimiter)?.FirstOrDefault();
                AddAccessories(device.OrderNumber, shortCircuitLimiterDevice, table);
            }
        }

        private void AddShortCircuitProtectionDevice(TableReportingObject table)
        {
            var feeder = GetFeeder(m_ControlDevicesGroup);
            var device = feeder?.ShortCircuitProtectionDevice;

            if (device != null)
            {
                table.Rows.Add(CreateRow(device));

                var shortCircuitProtectionDevice = CpdService?.CpdDataProvider?.MainCircuitEnvironmentIec.GetFeederDevices(m_ControlDevicesGroup, FeederRole.ShortCircuitProtection)?.FirstOrDefault();


                // Terminal block and link module articles appear only when a short-circuit
                // protection device exists, placed between its row and its own accessory rows.
                AddCpdAccessories(table,m_AccessoriesCreators.TerminalBlockCreator);
                AddCpdAccessories(table,m_AccessoriesCreators.LinkModuleCreator);

                AddAccessories(device.OrderNumber, shortCircuitProtectionDevice, table);
            }
        }

        private void AddOverloadProtection(TableReportingObject table)
        {
            var feeder = GetFeeder(m_ControlDevicesGroup);
            var device = feeder?.OverloadProtectionDevice;

            if (device != null)
            {
                table.Rows.Add(CreateRow(device));

                var overLoad = CpdService?.CpdDataProvider?.MainCircuitEnvironmentIec.GetFeederDevices(m_ControlDevicesGroup, FeederRole.OverloadRelay)?.FirstOrDefault();

                // Standalone support articles follow the overload relay row, before that relay's
                // own accessories.
                AddCpdAccessories(table,m_AccessoriesCreators.StandaloneSupportCreator);

                AddAccessories(device.OrderNumber, overLoad, table);
            }
        }

        private void AddSingleContactor(ICpdFeeder feeder, TableReportingObject table)
        {
            var device = feeder.GetMainContactor();
            var mainContactor = CpdService?.CpdDataProvider?.MainCircuitEnvironmentIec.GetFeederDevices(m_ControlDevicesGroup,FeederRole.MainContactor)?.FirstOrDefault();

            string manufacturer = null;
            // For a 3RK motor starter the MotorStarterShortName text is passed as the device type
            // override, so it fills the first column instead of the localized feeder device type.
            if (device.Article.Is3RKMotorStarter())
            {
                manufacturer = CpdService?.TextProvider?.GetText("MotorStarterShortName");
            }
            table.Rows.Add(CreateRow(device,manufacturer));
            
            AddAccessories(device.OrderNumber, mainContactor, table);
        }

        private void AddReversingContactors(ICpdFeeder feeder, TableReportingObject table)
        {
            var device = feeder.GetMainContactor();
            var auxDevice = feeder.GetReversingContactor();
            var devices = CpdService?.CpdDataProvider?.MainCircuitEnvironmentIec.GetFeederDevices(m_ControlDevicesGroup, FeederRole.MainContactor);
            var mainContactor = devices?.FirstOrDefault();
            // Both contactors share the MainContactor role: the first device is used for the main
            // contactor, the second for the reversing one; with only one device, the second is
            // null and the reversing contactor's accessories come from the order-number search.
            var reverseContactor = devices?.ElementAtOrDefault(1);

            // Add first row
            table.Rows.Add(CreateRow(device));
            AddAccessories(device.OrderNumber, mainContactor, table);

            // Add second row
            table.Rows.Add(CreateRow(auxDevice));
            AddAccessories(auxDevice?.OrderNumber, reverseContactor, table);
        }

        private void AddStarDeltaContactors(ICpdFeeder feeder, TableReportingObject table)
        {
            var device = feeder.GetMainContactor();
            var auxDevice = feeder.GetDeltaContactor();
            var auxDevice2 = feeder.GetStarContactor();
            // Each of the three roles is looked up separately, and each device's accessories are
            // listed directly after its own row.
            var mainContactor = CpdService?.CpdDataProvider?.MainCircuitEnvironmentIec.GetFeederDevices(m_ControlDevicesGroup, FeederRole.MainContactor).FirstOrDefault();
            var deltaContactor = CpdService?.CpdDataProvider?.MainCircuitEnvironmentIec.GetFeederDevices(m_ControlDevicesGroup, FeederRole.DeltaContactor).FirstOrDefault();
            var starConactor = CpdService?.CpdDataProvider?.MainCircuitEnvironmentIec.GetFeederDevices(m_ControlDevicesGroup, FeederRole.StarContactor).FirstOrDefault();

            // Add first row
            table.Rows.Add(CreateRow(device));
            AddAccessories(device.OrderNumber, mainContactor, table);

            // Add second row
            table.Rows.Add(CreateRow(auxDevice));
            AddAccessories(auxDevice.OrderNumber, deltaContactor, table);

            // Add third row
            table.Rows.Add(CreateRow(auxDevice2));
            AddAccessories(auxDevice2.OrderNumber, starConactor, table);
        }

        /// <summary>
        /// With a role device, all its articles except the one matching the order number are
        /// listed, so the device's own article is not repeated; without one, the control group is
        /// searched by order number.
        /// </summary>
        private void AddAccessories(string orderNumber, IReadOnlyDevice device, TableReportingObject table)
        {
            if (device == null)
            {
                AddAccessories(orderNumber,table);
                return;
            }
            
            var accessories = GetDeviceAccessories(orderNumber, device);

            foreach (var accessory in accessories)
            {
                AddRange(table, accessory);
            }
        }

        private void AddAccessories(string orderNumber,TableReportingObject table)
        {
            var accessories = GetDeviceAccessories(orderNumber);

            foreach (var accessory in accessories)
            {
                AddRange(table, accessory);
            }
        }


        private void AddAccessories(TableReportingObject table,IEnumerable<IReadOnlyArticle> articles)
        {
            // A null or empty article list adds nothing.
            if(articles == null || !articles.Any()) return;
            
            foreach (var article in articles)
            {
                AddRange(table, article);
            }
        }


        private void AddCpdAccessories(TableReportingObject table, IAccessoryCreator accessoryCreator)
        {
            // Without a load feeder group no accessory creator is consulted.
            if (m_LoadFeederGroup == null)
            {
                return;
            }
            
            var accessories = accessoryCreator.GetArticles(m_LoadFeederGroup);
            AddAccessories(table,accessories);
        }

        private static IEnumerable<IReadOnlyArticle> GetDeviceAccessories(string orderNumber, IReadOnlyDevice device)
        {
            // Order numbers are compared ordinally and case-insensitively against each article's
            // Mlfb.
            return device.GetArticles().Where(article => !string.Equals(article.Mlfb,orderNumber,System.StringComparison.OrdinalIgnoreCase));
        }


        /// <summary>
        /// Collects accessories from every device in the control group holding exactly one article
        /// with the given order number (case-insensitive, invariant culture). Example: a device
        /// with articles A, B, C and order number "a" counts one match and contributes B and C; a
        /// device holding A twice counts two and is skipped, as is one without A. Matches from
        /// several devices are concatenated.
        /// </summary>
        private IEnumerable<IReadOnlyArticle> GetDeviceAccessories(string orderNumber)
        {
            if (m_ControlDevicesGroup == null)
            {
                // An empty list, not null, so the callers' foreach loops run without checks.
                return new List<IReadOnlyArticle>();
            }
            
            var accessories = new List<IReadOnlyArticle>();
            var devices = m_ControlDevicesGroup?.GetDevices();

            if (devices != null)
            {
                foreach (var device in devices)
                {
                    var articlesCount= device.GetArticles()
                        .Count(article => string.Compare(article.Mlfb, orderNumber, true, CultureInfo.InvariantCulture) == 0);

                    if (articlesCount == 1)
                    {
                        var accessoriesItem = device.GetArticles()
                            .Where(article => string.Compare(article.Mlfb, orderNumber, true, CultureInfo.InvariantCulture) != 0);
                        accessories.AddRange(accessoriesItem);
                    }
                }
            }

            return accessories;
        }

        private TableRowReportingObject CreateRow(ICpdFeederDeviceProperties deviceProperties, string deviceTypeOverwrite = null)
        {
            // Stays empty when there is no override and the properties are null or of type None;
            // every cell then passes through PlaceholderIfNullOrEmpty.
            var deviceType = string.Empty;
            // An override is used even when it is an empty string, and it skips the text lookup.
            if (deviceTypeOverwrite != null)
            {
                deviceType = deviceTypeOverwrite;
            }
            else if (deviceProperties != null && deviceProperties.FeederDeviceType != FeederDeviceType.None)
            {
                var deviceTypeString = deviceProperties.FeederDeviceType.ToString();

                // For the Cpd type the text key becomes "Cpd_Cpd"; every other type uses its enum
                // member name as the key.
                if (deviceProperties.FeederDeviceType == FeederDeviceType.Cpd)
                {
                    deviceTypeString = $@"Cpd_{deviceProperties.FeederDeviceType}";
                }
                deviceType = CpdService?.TextProvider?.GetText(deviceTypeString);
            }

            return CreateTableRowReportingObject(deviceType, deviceProperties?.OrderNumber, deviceProperties?.DisplayName, deviceProperties?.Manufacturer);
        }

        private List<TableRowReportingObject> CreateRow(IReadOnlyArticle article)
        {
            // The display name is looked up once by Mlfb and shared by all rows of this article.
            var displayName = CpdService?.TextProvider?.GetArticleName(article.Mlfb);

            var tableRow = new List<TableRowReportingObject>();

            // One identical row per unit: a Count of 3 gives three rows, and 0 or less gives none;
            // the type and manufacturer cells hold a single space.
            for (var i = 0; i < article.Count; i++)
            {
                var readOnlyArticleTableRow = CreateTableRowReportingObject(" ", article.Mlfb, displayName, " ");
                tableRow.Add(readOnlyArticleTableRow);
            }

            return tableRow;
        }

        private TableRowReportingObject CreateRowLoad(ICpdElectricalLoad load)
        {
            // The load row uses the localized "Load" text as its type, and a null load leaves the
            // other three cells null before placeholder handling.
            return CreateTableRowReportingObject(CpdService?.TextProvider?.GetText("Load"),load?.OrderNumber,load?.DisplayName,load?.Manufacturer);
        }

        private static TableRowReportingObject CreateTableRowReportingObject(string deviceTypeUI,string orderNumber,string displayName,string manufacturer)
        {
            return new TableRowReportingObject(
            ReportResourceHelper.PlaceholderIfNullOrEmpty(deviceTypeUI),
            ReportResourceHelper.PlaceholderIfNullOrEmpty(orderNumber),
            ReportResourceHelper.PlaceholderIfNullOrEmpty(displayName),
            ReportResourceHelper.PlaceholderIfNullOrEmpty(manufacturer));
        }

        /// <summary>
        /// Expands one article into its per-unit rows and appends them in order.
        /// </summary>
        private void AddRange(TableReportingObject table, IReadOnlyArticle obj)
        {
            foreach (var item in CreateRow(obj))
            {
                table?.Rows.Add(item);
            }
        }
    }
}
