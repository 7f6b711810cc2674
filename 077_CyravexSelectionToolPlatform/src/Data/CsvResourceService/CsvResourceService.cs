// Missing from the first commit: finds the CSV tables of the product data (IDENT systems, WLAN data rates, country lists) under the data path (267 registers it for ICsvResourceService).
using System.IO;
using Cyravex.Base.Services;
using Cyravex.Business.Configuration;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.SelectionTool.Platform.Data.CsvResourceService;

/// <summary>
/// A table named N of the category C is the file ApplicationData/C/N.csv in the data folder, which is the
/// configured DataFolderPath beside the program (the program's folder when none is set).
/// </summary>
public class CsvResourceService : ICsvResourceService
{
    private const string ApplicationDataFolder = "ApplicationData";
    private const string CsvExtension = ".csv";

    private readonly IConfiguration _configuration;
    private readonly IAppAssemblyService _appAssemblyService;

    public CsvResourceService(IConfiguration configuration, IAppAssemblyService appAssemblyService)
    {
        _configuration = configuration;
        _appAssemblyService = appAssemblyService;
    }

    public string GetDataLocation()
    {
        var rootDirectory = _appAssemblyService.AssemblyDirectory;
        return string.IsNullOrEmpty(_configuration.DataFolderPath) ? rootDirectory : Path.Combine(rootDirectory, _configuration.DataFolderPath);
    }

    public string GetPathOfFile(string deviceFamilyName, string fileDefinition)
    {
        return Path.Combine(GetDataLocation(), ApplicationDataFolder, deviceFamilyName, fileDefinition + CsvExtension);
    }
}
