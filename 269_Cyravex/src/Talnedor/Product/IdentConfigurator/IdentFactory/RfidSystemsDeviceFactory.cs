/*
 * Creates ident devices of one device type and puts their article into a configurator core.
 * CreateDeviceInternal registers the device in the project and builds a fresh core. AddArticle
 * builds a core lazily if none exists, then writes the article number into the transponder or
 * reader option, or enables the handheld reader. CreateConnectionInternal writes into the same
 * core's model, so it relies on a core already created by one of those two calls.
 */
using Cyravex.Base.Prism.SelectionTool.DeviceCreation;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Product.IdentConfigurator.Core;
using Cyravex.Talnedor.Product.IdentConfigurator.Helper;

namespace Cyravex.Talnedor.Product.IdentConfigurator.IdentFactory
{
    internal class RfidSystemsDeviceFactory : DeviceFactory
    {
        private readonly ServiceWrapper _serviceWrapper;
        private readonly ISolutionGraph _solutionGraph;
        /// <summary>
        /// Null until CreateDeviceInternal or the first AddArticle call; for every new device it is
        /// reset and then replaced.
        /// </summary>
        private UserSelectionConfiguratorCore? _core;

        public RfidSystemsDeviceFactory(ServiceWrapper serviceWrapper, ISolutionGraph solutionGraph, string deviceType) : base(serviceWrapper.LocaleAppComponent, serviceWrapper.AccessoryTypeService, serviceWrapper.ProductService, serviceWrapper.GlobalSolutionGraph, false)
        {
            DeviceType = deviceType;
            _serviceWrapper = serviceWrapper;
            _solutionGraph = solutionGraph;
        }

        protected override string DeviceType { get; }

        public override Article AddArticle(string mlfb)
        {
            if (_core == null)
            {
                var factory = IdentFactoryHelper.CreateFactory(Device, _serviceWrapper);
                _core = IdentFactoryHelper.CreateCore(Device, _serviceWrapper,factory);
            }

            // For the handheld device type the article number is not stored in the model, and any
            // other type leaves the model unchanged.
            if (DeviceType == DeviceTypes.IdentificationSystems.IdentTransponder)
            {
                RfidStructureHelper.GetTransponderMlfbOption(_core.Model).Value = mlfb;
            }
            else if (DeviceType == DeviceTypes.IdentificationSystems.RfidSystems)
            {
                RfidStructureHelper.GetReaderMlfbOption(_core.Model).Value = mlfb;
            }
            else if (DeviceType == DeviceTypes.IdentificationSystems.HandheldSystems)
            {
                RfidStructureHelper.EnableHandheldReader(_core.Model);
            }

            return base.GetCreatedArticle(mlfb);
        }

        /// <summary>
        /// Rack slots are not supported; this overload never adds anything.
        /// </summary>
        public override Article? AddArticle(Rack rack, string slotName, string mlfb)
        {
            return null;
        }

        public override bool CanAddArticle(string articleMlfb)
        {
            // Articles are accepted only while no device exists yet, and only if the article
            // number belongs to the group matching the device type; any other type gives false.
            if (null == Device)
            {
                switch (DeviceType)
                {
                    case DeviceTypes.IdentificationSystems.RfidSystems:
                        return ProductService.IsMemberOfArticleGroup(articleMlfb, "Reader");
                    case DeviceTypes.IdentificationSystems.IdentTransponder:
                        return ProductService.IsMemberOfArticleGroup(articleMlfb, "Transponder");
                    case DeviceTypes.IdentificationSystems.HandheldSystems:
                        return ProductService.IsMemberOfArticleGroup(articleMlfb, "HandheldReader");
                }
            }

            return false;
        }

        public override Connection? CreateConnectionInternal(Device source, Device target, string connectionType)
        {
            var connectionOption = CommonStructureHelper.GetReaderCommunicationTypeOption(_core.Model);
            var communicationDeviceOption = CommonStructureHelper.GetIdentCommunicationDeviceOption(_core.Model);
            // When both options already hold values, the connection type goes to the IO-Link port
            // option and the existing choice is kept.
            if (connectionOption.HasValue && communicationDeviceOption.HasValue)
            {
                CommonStructureHelper.GetIoLinkPortOption(_core.Model).Value = connectionType;
                return null;
            }

            // Otherwise the reader is set to communicate through a module, and connectionType
            // becomes the communication device value.
            connectionOption.Value = "RfidConfigurator.CommunicationPage.ReaderCommunicationType.CommunicationModule";
            communicationDeviceOption.Value = connectionType;
            return null;
        }

        public override Device CreateDeviceInternal(Project project, string name)
        {
            var device = SolutionFactory.CreateDevice(name, DeviceType);
            // The wrapper's current device is set before the factory and core are built for the
            // new device.
            _serviceWrapper.CurrentDevice = device;
            ProjectHelper.AddDevice(_solutionGraph, project, device);
            var factory = IdentFactoryHelper.CreateFactory(device, _serviceWrapper);
            // The previous core, if any, is reset before it is replaced.
            _core?.Reset();

            _core = IdentFactoryHelper.CreateCore(device, _serviceWrapper, factory);
            return device;
        }
    }
}
