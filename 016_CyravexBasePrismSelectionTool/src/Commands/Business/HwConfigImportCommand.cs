/*
 * Imports a hardware configuration file through an IHwConfigService that ServiceLocator resolves
 * on first use and caches.
 */
using System.Collections.Generic;
using Microsoft.AspNetCore.Http;
using Microsoft.Practices.Prism.Commands;

namespace Cyravex.Base.Prism.SelectionTool.Commands.Business;

public class HwConfigImportCommand : BaseCommand
{
    private IHwConfigService _businessCommandContext;

    private IHwConfigService BusinessCommandContext
    {
        get => _businessCommandContext ?? (_businessCommandContext = ServiceLocator.GetInstance<IHwConfigService>());
    }

    public IFormFile File { get; set; }

    public override bool CanExecute(object parameter)
    {
        // Ignores both the parameter and File.
        return BusinessCommandContext.OnHwConfigImportCanExecute();
    }

    public override void Execute(object parameter)
    {
        // The parameter is used only while File is unset. The import always receives an empty
        // dictionary.
        if (File == null && parameter is IFormFile) File = parameter as IFormFile;

        BusinessCommandContext.OnHwConfigImportExecute(File, new Dictionary<string, string>());
    }
}
