/*
 * Supplies potential distribution print data for devices. A device qualifies when it has at least
 * one module plugged into its racks and the product application service lists a module with id
 * PotentialDistribution for it. For each unplugged rack of the device, one print object collects
 * PNG images of the occupied slots, each labelled with its slot name, under a shared heading text.
 * The list is wrapped with the PotentialsData template path in an already completed task, and
 * every lookup goes through the injected solution graph.
 */
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image.ValueObjects;
using Cyravex.Base.Prism.SelectionTool.Printing.Utility;
using Cyravex.Base.Printing;
using Cyravex.Base.Text;
using Cyravex.Base.Windows.SelectionTool;
using Cyravex.Business.Configuration;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Graph;
using Cyravex.Windows;
using Cyravex.SelectionTool.Product.PotentialDistribution.Printing.ValueObjects;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Cyravex.Talnedor.Product.PotentialDistribution.Printing
{
	/// <summary>
	///     Provides the device documentation.
	/// </summary>
	internal class PotentialDistributionPrintProvider : ISingleContentPrintProvider, IPrintProvider
	{
		private readonly IProductApplicationService _productApplicationService;
		private readonly IProductService _productService;
		private readonly ISolutionGraph _solutionGraph;
		private readonly ITextAppComponent _textAppComponent;
		private readonly IConfiguration _configuration;

		public PotentialDistributionPrintProvider(ISolutionGraph solutionGraph, IProductService productService, IProductApplicationService productApplicationService, ITextAppComponent textAppComponent, IConfiguration configuration)
		{
			_solutionGraph = solutionGraph;
			_productService = productService;
			_productApplicationService = productApplicationService;
			_textAppComponent = textAppComponent;
			_configuration = configuration;
		}

		public string DefaultReportNameTextId {get;}

		public string ProviderId
		{
			get { return "PotentialDistribution"; }
		}

		public int Sorting
		{
			get { return 5; }
		}

		/// <summary>
		/// Checks one source, cheapest test first: type, then any plugged module, then the module
		/// id list. Any failing step returns false.
		/// </summary>
		private bool CanPrint(object printTarget)
		{
			var device = printTarget as Device;
			if (null == device)
			{
				return false;
			}

			// Devices without plugged modules are rejected before the application service's module
			// list is queried.
			if (!device.GetArticlesPluggedInRacks<Module>(_solutionGraph).Any())
			{
				return false;
			}

			return _productApplicationService.GetModules(device, _solutionGraph).Select(m => m.ModuleId)
				.Contains("PotentialDistribution");
		}

		/// <summary>
		/// Returns true as soon as one source qualifies, and false for an empty sequence.
		/// </summary>
		public bool CanPrint(IEnumerable<object> sources)
		{
			return sources.Any(CanPrint);
		}

		private IEnumerable<PotentialPrintObject> CreatePotentialsPrintData(Device device)
		{
			var racks = device.GetArticlesUnplugged<Rack>(_solutionGraph);
			var imageMeta = new GraphicMetaInfos(_solutionGraph, _productService, ImageTypes.Potential);
			// The heading is the localized PotentialDistribution text, a colon, and the device's
			// identifying text. It is built once and shared by all rack objects.
			var identifiableText = $"{_textAppComponent.GetText("PotentialDistribution")}: {PrintingHelper.GetIdentifiableText(device, _solutionGraph)}";

			var retVal = new List<PotentialPrintObject>();

			foreach (var rack in racks)
			{
				var printObj = new PotentialPrintObject
				{
					IdentifiableText = identifiableText
				};

				// Empty slots are skipped, so a rack without modules still yields a print object,
				// with no graphics.
				var slots = rack.GetSlots(_solutionGraph).Where(slot => slot.HasModule(_solutionGraph));
				foreach (var slot in slots)
				{
					var imagePresenter = GraphicPresenterFactory.GetGraphicPresenter(slot, imageMeta, false);
					// Exported as PNG at 96 DPI with a transparent background. The cast uses as,
					// so an export that is not a byte array arrives as null.
					printObj.AddGraphic(imagePresenter.ExportImage(ImageEncoders.Png, ImageExportFormats.TransparentBackground, 96) as byte[], slot.Name);
				}

				retVal.Add(printObj);
			}

			return retVal;
		}

		/// <summary>
		/// Completes synchronously. A non-Device target gives a completed task holding null instead
		/// of an exception, and the configuration argument is not read.
		/// </summary>
		public Task<PrintData> GetPrintData(object printTarget, ProviderConfiguration configuration)
		{
			var device = printTarget as Device;
			if (null == device)
			{
				return Task.FromResult((PrintData)null);
			}

			var customers = CreatePotentialsPrintData(device);
			var templatePath =  PrintingHelper.GetTemplatePath(_configuration, "PotentialsData");
			return Task.FromResult(new PrintData(customers, "PotentialsData", templatePath));
		}

		public bool IsDefaultSelected(IEnumerable<object> sources)
		{
			// Preselected regardless of the sources passed in.
			return true;
		}
	}
}
