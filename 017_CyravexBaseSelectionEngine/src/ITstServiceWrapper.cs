/*
 * Groups the selection-tool services, program text provider and locale component behind one
 * interface.
 */
using Cyravex.Base.Locale;
using Cyravex.Base.Services;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Text;

namespace Cyravex.Base.SelectionEngine
{
	public interface ITstServiceWrapper
	{
		ISolutionGraph SolutionGraph { get; }
		IProductService ProductService { get; }
		ICommercialService CommercialService { get; }
		ITextProvider<string> ProgramTextProvider { get; }
		ILocaleAppComponent LocaleAppComponent { get; }
		IAccessoryTypeService AccessoryTypeService { get; }
		IConfigurationWizardService ConfigurationWizardService { get; }
		/// <summary>
		/// Yields a wrapper tied to the supplied solution graph.
		/// </summary>
		ITstServiceWrapper WithLocalSolutionGraph(ISolutionGraph graph);
	}
}
