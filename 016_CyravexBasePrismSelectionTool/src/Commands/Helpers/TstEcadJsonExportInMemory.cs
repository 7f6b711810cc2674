/*
 * Builds the same ECAD export package as the disk-based export, entirely in memory. The four
 * metadata objects are serialized to indented JSON files and the supplied TIA file is appended.
 * All five are written as entries of a zip archive, and its bytes are returned.
 */
using System.IO;
using Cyravex.Business.SelectionTool.TstEcad;
using Newtonsoft.Json;
using System.IO.Compression;

namespace Cyravex.Base.Prism.SelectionTool.Commands.Helpers;

public class TstEcadJsonExportInMemory
{
    public async Task<byte[]> CreateZipResultAsync(
        ProductProperties productProperties,
        EcadPluginProperties pluginProperties,
        Translations translations,
        GeneralRequestInformation generalRequestInformation, 
        TstEcadExportFile tiaFile)
    {
        var filesToZip = GetFilesToZip(productProperties, pluginProperties, translations, generalRequestInformation, tiaFile);
        return await CreateZipAsync(filesToZip);
    }

    private List<TstEcadExportFile> GetFilesToZip(
        ProductProperties productProperties,
        EcadPluginProperties pluginProperties,
        Translations translations,
        GeneralRequestInformation generalRequestInformation,
        TstEcadExportFile tiaFile)
    {
        return new List<TstEcadExportFile>
        {
            CreateTstEcadJsonFile("productProperties.json", productProperties),
            CreateTstEcadJsonFile("pluginProperties.json", pluginProperties),
            CreateTstEcadJsonFile("translations.json", translations),
            CreateTstEcadJsonFile("generalRequestInformation.json", generalRequestInformation),
            tiaFile
        };
    }

    private async Task<byte[]> CreateZipAsync(List<TstEcadExportFile> filesToZip)
    {
        using var zipMemoryStream = new MemoryStream();
        
        // leaveOpen is true so the stream survives disposing the archive. The archive must be
        // disposed first because the zip directory is written on disposal; only then does ToArray
        // see complete bytes.
        using (var archive = new ZipArchive(zipMemoryStream, ZipArchiveMode.Create, true)){
            foreach (var fileToZip in filesToZip){
                var entry = archive.CreateEntry(fileToZip.FileName);
                // Each entry stream is closed before the next entry is created, since a zip
                // archive in create mode allows only one open entry at a time; content is written
                // as text through the writer.
                await using var writer = new StreamWriter(entry.Open());
                await writer.WriteAsync(fileToZip.Content);
            }
        }
        
        return zipMemoryStream.ToArray();
    }

    private TstEcadExportFile CreateTstEcadJsonFile(string jsonFileName, object dataToJson)
    {
        try
        {
            var jsonSerializerSettings = new JsonSerializerSettings
            {
                TypeNameHandling = TypeNameHandling.Auto,
                Formatting = Formatting.Indented
            };

            var json = JsonConvert.SerializeObject(dataToJson, jsonSerializerSettings);

            return new TstEcadExportFile(jsonFileName, json);
        }
        catch (Exception e)
        {
            // Failures are rethrown with the file name, as no path exists here.
            throw new Exception($"Meta information file '{jsonFileName}' could not write.", e);
        }
    }
}
