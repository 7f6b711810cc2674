/*
 * Writes ECAD export metadata to disk beside an already existing TIA file. CreateResultAsync makes
 * a folder named after the file, writes four indented JSON files into it and moves the TIA file
 * inside. CreateZipResultAsync then zips that folder into a sibling archive and deletes the
 * folder, so only the archive remains.
 */
using System.IO;
using System.IO.Compression;
using Cyravex.Business.SelectionTool.TstEcad;
using Newtonsoft.Json;

namespace Cyravex.Base.Prism.SelectionTool.Commands.Helpers;

public class TstEcadJsonExport
{
    public async Task<string> CreateResultAsync(
        ProductProperties productProperties,
        EcadPluginProperties pluginProperties,
        Translations translations,
        GeneralRequestInformation generalRequestInformation,
        string filePath)
    {
        var tiaFileDestinationFolderPath = Path.GetDirectoryName(filePath);
        var tiaFileNameWithoutFileExtension = Path.GetFileNameWithoutExtension(filePath);
        var tiaFileName = Path.GetFileName(filePath);
        // Returns an empty string instead of a path when filePath has no directory part or no file
        // name, as for a root path.
        if (tiaFileDestinationFolderPath == null || string.IsNullOrEmpty(tiaFileNameWithoutFileExtension) ||
            string.IsNullOrEmpty(tiaFileName)) return string.Empty;

        // For C:\out\plant.dat the folder is C:\out\plant, and the file is later moved to
        // C:\out\plant\plant.dat.
        var ecadInputFolder = Path.Combine(tiaFileDestinationFolderPath, tiaFileNameWithoutFileExtension);
        if (!Directory.Exists(ecadInputFolder)) Directory.CreateDirectory(ecadInputFolder);

        await WriteAsync(ecadInputFolder, "productProperties.json", productProperties);
        await WriteAsync(ecadInputFolder, "pluginProperties.json", pluginProperties);
        await WriteAsync(ecadInputFolder, "translations.json", translations);
        await WriteAsync(ecadInputFolder, "generalRequestInformation.json", generalRequestInformation);

        var ecadResultFolderFilePath = Path.Combine(ecadInputFolder, tiaFileName);

        // The move comes after all JSON writes, so a failed write leaves the TIA file at its
        // original path.
        File.Move(filePath, ecadResultFolderFilePath);
        return ecadResultFolderFilePath;
    }

    public async Task<string> CreateZipResultAsync(
        ProductProperties productProperties,
        EcadPluginProperties pluginProperties,
        Translations translations,
        GeneralRequestInformation generalRequestInformation,
        string filePath)
    {
        var ecadResultFolderFilePath =
            await CreateResultAsync(productProperties, pluginProperties, translations, generalRequestInformation, filePath);
        var zipPath = CreateZipFile(ecadResultFolderFilePath);
        Directory.Delete(Directory.GetParent(ecadResultFolderFilePath)!.FullName, true);
        return zipPath;
    }

    private static string CreateZipFile(string tiaFileDestinationPath)
    {
        // Folder path plus .zip, so C:\out\plant becomes C:\out\plant.zip next to the folder;
        // CreateFromDirectory throws if that archive already exists.
        var zipPath = Directory.GetParent(tiaFileDestinationPath)!.FullName + ".zip";
        ZipFile.CreateFromDirectory(Directory.GetParent(tiaFileDestinationPath)!.FullName, zipPath);
        return zipPath;
    }

    private static async Task WriteAsync(
        string rootFolder,
        string jsonFileName,
        object dataToJson)
    {
        var filePath = Path.Combine(rootFolder, jsonFileName);
        try
        {
            // Auto type handling adds $type entries where a value's runtime type differs from its
            // declared type, so derived types can be read back.
            var jsonSerializerSettings = new JsonSerializerSettings
            {
                TypeNameHandling = TypeNameHandling.Auto,
                Formatting = Formatting.Indented
            };

            var json = JsonConvert.SerializeObject(dataToJson, jsonSerializerSettings);
            using var streamWriter = new StreamWriter(filePath);
            await streamWriter.WriteAsync(json);
        }
        catch (Exception e)
        {
            // Any serialization or I/O failure is rethrown with the target path, keeping the
            // original as the inner exception.
            throw new Exception($"Meta information file '{filePath}' could not write.", e);
        }
    }
}
