/*
 * Builds software devices that have no racks and stores a prepared set of configurator user
 * selections on them. CreateUserSelection follows the device's connection of the type checked in
 * GetCommunicationProcessorFromConnection to a target device. It then looks up that device's
 * article and the software available for it, turns the list into key/value selections, and saves
 * them formatted as a device property. FactoryHasDevice is called first in both AddArticle and
 * CreateUserSelection, so a device must already exist.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Locale;
using Cyravex.Base.Services;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Specific.SimaticNetSoftware;

namespace Cyravex.Base.Prism.SelectionTool.DeviceCreation
{
    internal class SimaticNetSoftwareDeviceFactory : DeviceFactory
    {
        /// <summary>
        /// Value written for the existing-processors and all-software entries of the main page.
        /// </summary>
        private const string Without = "0";

        public SimaticNetSoftwareDeviceFactory(ILocaleAppComponent localeAppComponent, IAccessoryTypeService accessoryTypeService, IProductService productService, ISolutionGraph solutionGraph, bool modifyExistingDevice) : base(localeAppComponent, accessoryTypeService, productService, solutionGraph, modifyExistingDevice)
        {
        }

        protected override string DeviceType { get; } = "SimaticNetSoftware";

        public override Article AddArticle(string mlfb)
        {
            FactoryHasDevice();

            // Articles are added straight to the device, and the order flag is copied from it
            // before network interfaces and ports are set.
            var article = SolutionProductHelper.CreateArticle(mlfb, ProductService, DeviceType);
            article.IsOrder = Device.IsOrder;
            Device.Add(article, SolutionGraph);
            SolutionProductHelper.SetNetworkInterfacesAndPortsToArticle(article, SolutionGraph, ProductService);
            return article;
        }

        public override Article AddArticle(Rack rack, string slotName, string mlfb)
        {
            // Rack and slot placement is not offered by this factory; every call throws.
            throw new NotSupportedException();
        }

        public override Device CreateDeviceInternal(Project project, string name)
        {
            var device = SolutionFactory.CreateDevice(name, "SimaticNetSoftware");
            ProjectHelper.AddDevice(SolutionGraph, project, new[] { device });

            return device;
        }

        private static IEnumerable<KeyValuePair<string, string>> CreateNewUserSelections(IReadOnlyList<string> availableSoftwareMlfbs, Device communicationProcessor)
        {
            // Five fixed main-page entries come first: the target device id, the software count as
            // text, and fixed values for the rest.
            var mainPageSelections = new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string, string>("SimaticNetSoftwareConfigurator.MainPage.ExistingIpc",        communicationProcessor.Id),
                new KeyValuePair<string, string>("SimaticNetSoftwareConfigurator.MainPage.ExistingProcessors", Without),
                new KeyValuePair<string, string>("SimaticNetSoftwareConfigurator.MainPage.Software",           availableSoftwareMlfbs.Count.ToString()),
                new KeyValuePair<string, string>("SimaticNetSoftwareConfigurator.MainPage.AllSoftware",        Without),
                new KeyValuePair<string, string>("SimaticNetSoftwareConfigurator.MainPage.Connection",         "SimaticNetSoftwareConfigurator.Connection.WithDevice")
            };
            // Two entries follow per software item, keyed by its index. With mlfbs A and B, the
            // software count is "2". The keys ending in .0.SoftwareChosen and .0.SoftwareMlfb hold
            // "False" and A, and the .1. keys hold "False" and B, giving 5 + 2 × 2 = 9 pairs.
            for (var index = 0; index < availableSoftwareMlfbs.Count; index++)
            {
                var softwareMlfb = availableSoftwareMlfbs[index];
                var id = "." + index + ".";
                var softwareChosen = "SimaticNetSoftwareConfigurator.MainPage.Software" + id + "SoftwareChosen";
                var softwareMlfbPath = "SimaticNetSoftwareConfigurator.MainPage.Software" + id + "SoftwareMlfb";

                mainPageSelections.Add(new KeyValuePair<string, string>(softwareChosen, bool.FalseString));
                mainPageSelections.Add(new KeyValuePair<string, string>(softwareMlfbPath, softwareMlfb));
            }

            return mainPageSelections;
        }

        public override void CreateUserSelection()
        {
            FactoryHasDevice();

            var communicationProcessor = GetCommunicationProcessorFromConnection(SolutionGraph, Device);
            var commProcessorArtikel = SimaticNetSoftwareHelper.GetCommunicationProcessorArticle(communicationProcessor, SolutionGraph, ProductService);
            // Materialized as a list because CreateNewUserSelections indexes it and reads its
            // count.
            var availableSweMlfbs = SimaticNetSoftwareHelper.GetAvailableSoftwareForCp(SolutionGraph, ProductService, commProcessorArtikel).ToList();

            var newUserSelections = CreateNewUserSelections(availableSweMlfbs, communicationProcessor);

            // The pairs are formatted by the persistence helper, and the result is stored on the
            // device through the same helper.
            var formattedUserSelections = UserSelectionPersistenceHelper.GetFormattedUserSelections(newUserSelections);
            UserSelectionPersistenceHelper.SetUserSelectionsProperty(Device, formattedUserSelections);
        }

        private static Device GetCommunicationProcessorFromConnection(ISolutionGraph solutionGraph, Device source)
        {
            // Takes the first connection from the source whose type matches. It returns null when
            // there is none; otherwise the connection's target id is resolved to a Device in the
            // graph.
            var ipcConnection = ConnectionHelper.GetConnections(solutionGraph, source, false, conn => conn.ConnectionType == "SimaticNetSoftwareIpc").FirstOrDefault();
            return null == ipcConnection ? null : solutionGraph.GetIdentifiable<Device>((ipcConnection.Target).Id);
        }
    }
}
