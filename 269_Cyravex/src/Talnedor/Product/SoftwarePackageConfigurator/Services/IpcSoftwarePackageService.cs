/*
 * Answers which IPC software package types a device type allows by passing the request straight to
 * the XML service.
 */
namespace Cyravex.Talnedor.Product.SoftwarePackageConfigurator.Services
{
    using System.Collections.Generic;
    using SelectionTool.Platform.Data.XmlService;
    using Business.SelectionTool.Specific.IPC;

    public class IpcSoftwarePackageService : IIpcSoftwarePackageService
    {
        private readonly IXmlService _xmlService;

        public IpcSoftwarePackageService(IXmlService xmlService)
        {
            _xmlService = xmlService;
        }

        /// <summary>
        /// Returns the XML service's sequence for the device type as is, with no extra filtering.
        /// </summary>
        public IEnumerable<string> AllowedSoftwarePackageTypes(string forDeviceType)
        {
            return _xmlService.GetIpcSoftwarePackages(forDeviceType);
        }
    }
}
