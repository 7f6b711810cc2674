/*
 * Cloud variant of the hardware-configuration exchange. Export resolves the device and its network
 * through the core and names the output after the network, or after the device when there is no
 * network. Import reads the uploaded file line by line and parses the lines into devices using the
 * product service. It optionally swaps invalid identifiers for substitutes, builds property data,
 * and hands everything to the import service. Violations and the selected properties per device
 * are returned; the list of device paths that were not imported is dropped.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool.Commands.Exceptions;
using Cyravex.Base.Prism.SelectionTool.Models;
using Cyravex.Base.SelectionTool.Message;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Graph;
using Cyravex.SelectionTool.Platform.HwConfig.Import;
using Microsoft.AspNetCore.Http;

namespace Cyravex.SelectionTool.Program.Solution
{
    internal class HwConfigCloud : HwConfigBase
    {
        public override HwConfigExportResult Export(Identifiable identifiable)
        {
            // Only `HwConfigCannotExportException` is turned into a result; any other exception
            // propagates to the caller.
            try
            {
                var deviceAndNetwork = HwConfigCore.GetDeviceAndNetwork(identifiable);
                var fileName = GetFileName(deviceAndNetwork);
                return HwConfigCore.ExecuteExport(fileName,
                    deviceAndNetwork.Device,
                    deviceAndNetwork.Network);
            }
            catch (HwConfigCannotExportException exp)
            {
                // The failed result carries `false`, an empty file list, and an error built from
                // the exception's message and title.
                return new HwConfigExportResult(false, new List<HwConfigExportedFile>(),
                    new HwConfigError(exp.Message, exp.Title));
            }
        }

        public override HwConfigImportResult Import(IFormFile file, Dictionary<string, string> invalidMlfbsWithSubstitutes)
        {
            // `ToList` drains the lazy reader here, so the file stream is disposed before parsing
            // starts.
            var configFileLines = GetConfigFileLines(file).ToList();
            return OnHwConfigCloudImportExecute(GetImportDeviceTypes(configFileLines), invalidMlfbsWithSubstitutes);
        }

        internal IEnumerable<HwConfigImportDevice> GetImportDeviceTypes(IList<string> configFileLines)
        {
            // Materialising the parsed devices means the substitution, property-data and import
            // steps all work on the same device objects instead of re-parsing.
            return HwConfigParse.Parse(configFileLines, ProductService).ToList();
        }

        internal HwConfigImportResult OnHwConfigCloudImportExecute(IEnumerable<HwConfigImportDevice> importDevices,
            Dictionary<string, string> invalidMlfbsWithSubstitutes)
        {
            // When the dictionary is empty, substitution is skipped; a null dictionary would make
            // `Any` throw.
            if (invalidMlfbsWithSubstitutes.Any())
            {
                // The values are boxed to `object` only because `ReplaceMlbs` takes a
                // `Dictionary<string, object>`.
                var substitutes = invalidMlfbsWithSubstitutes.ToDictionary(kvp => kvp.Key, kvp => (object)kvp.Value);
                HwConfigImportHelper.ReplaceMlbs(importDevices, substitutes);
            }

            var importData = HwConfigImportHelper.GetImportPropertyData(importDevices, ProductService);
            var selectedConfigImportProperties = new Dictionary<Device, HashSet<string>>();
            // These initial values are replaced by the `out` arguments; `notImportedDevicePaths`
            // is not read afterwards.
            IEnumerable<string> notImportedDevicePaths = new List<string>();
            // An empty string is passed as the first argument, and the current UI culture is
            // passed through for the import.
            var importViolations = HwConfigImportService.Import(string.Empty,
                importDevices,
                importData, LocaleAppComponent.CurrentCulture,
                out selectedConfigImportProperties,
                out notImportedDevicePaths
                );
            return new HwConfigImportResult(importViolations, selectedConfigImportProperties);
        }

        private IEnumerable<string> GetConfigFileLines(IFormFile importFile)
        {
            // Both `using` declarations dispose when the iterator completes or the caller stops
            // enumerating.
            using var fileStream = importFile.OpenReadStream();
            using var reader = new StreamReader(fileStream);
            // The `{ }` pattern binds each non-null line and ends the loop when `ReadLine` returns
            // null at end of stream.
            while (reader.ReadLine() is { } line)
            {
                yield return line;
            }
        }

        private string GetFileName(HwConfigDeviceAndNetwork deviceAndNetwork)
        {
            // A network named "Net1" gives "Net1.cfg"; with no network, a device named "PLC" gives
            // "PLC.cfg".
            return (deviceAndNetwork.Network == null
                ? deviceAndNetwork.Device.Name
                : deviceAndNetwork.Network.Name) + ".cfg";
        }
    }
}
