/*
 * Produces a QUADATO export for the current project. The project is first saved as a temporary
 * .tia file through the command context. The TstEcadExport helper then gathers product, plugin,
 * translation and request metadata from the solution graph. TstEcadJsonExport bundles that
 * metadata with the .tia file into a zip and returns its path, which is stored in ResultFile.
 * Execute starts this work without waiting for it, so callers that need ResultFile should await
 * ExecuteAsync instead.
 */
using System.IO;
using Cyravex.Base.Prism.SelectionTool.Helper;
using Cyravex.Base.Prism.SelectionTool.Plugin;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.TstEcad;
using Cyravex.Base.Prism.SelectionTool.Commands.Applications;
using Cyravex.Base.Prism.SelectionTool.Commands.Helpers;
using Cyravex.Plugin.TstEcad;
using Cyravex.SelectionTool.Platform.File;
using Cyravex.Text;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.TstEcadExport;

public class SaveQuadatoExportCommand : ApplicationCommand {
	private readonly IPluginGraphAccessorFactory _pluginGraphAccessorFactory;
	private readonly IPluginRepository           _pluginRepository;
	private readonly IProductService             _productService;
	private readonly ISolutionGraph              _solutionGraph;

	public SaveQuadatoExportCommand(
		IProductService       productService,
		IPluginGraphAccessorFactory graphAccessorFactory,
		IPluginRepository     pluginRepository,
		ISolutionGraph solutionGraph) {
		_productService            = productService;
		_pluginGraphAccessorFactory = graphAccessorFactory;
		_pluginRepository          = pluginRepository;
		_solutionGraph             = solutionGraph;
	}

	public IQuadatoExportDataProvider? Provider { get; set; }

	/// <summary>
	///     Path to the file containing the QUADATO export.
	/// </summary>
	public string? ResultFile { get; private set; }

	/// <summary>
	/// The task started here is not awaited, so Execute returns at once, and any exception, such as
	/// TiaFileSerializerException, stays on that discarded task.
	/// </summary>
	public override void Execute(object? parameter) {
		Task.Run(async () => {
				await ExecuteAsync(parameter);
			});
	}

	public async Task ExecuteAsync(object? projectNameParameter) {
		// A parameter that is not a string ends the command without exporting and leaves
		// ResultFile as it was.
		if (projectNameParameter is not string projectName) {
			return;
		}
		string tiaFilePath = FileExportHelper.CreateTempFilePath(projectName, "tia");
		// A save that reports false stops the export before any metadata is gathered.
		if (CommandContext.OnFileSaveAsExecute(tiaFilePath, true)==false) {
			throw new TiaFileSerializerException();
		}
		ResultFile = await DoEcadExport(tiaFilePath);
	}

	private async Task<string?> DoEcadExport(string tiaFilePath) {
		var ecadHelper = new Commands.Helpers.TstEcadExport(_productService,
		                                   TextProvider,
		                                   _pluginRepository, _pluginGraphAccessorFactory);
		// The name given to the metadata comes from the temp file name without its extension, not
		// directly from the command parameter.
		string   projectName = Path.GetFileNameWithoutExtension(tiaFilePath);
		(ProductProperties productProperties,
		 EcadPluginProperties pluginProperties,
		 Translations translations,
		 GeneralRequestInformation generalRequestInformation) = ecadHelper.GetAllMetadata(
			_solutionGraph,
			projectName);
		var           ecadJson = new TstEcadJsonExport();
		// The zip path returned here, which may be null, becomes ResultFile in ExecuteAsync.
		return await ecadJson.CreateZipResultAsync(productProperties,
		                                           pluginProperties,
		                                           translations,
		                                           generalRequestInformation,
		                                           tiaFilePath);
	}
}
