/*
 * Ranks providers by whether their assembly's full name contains the sample-plugin marker. False
 * sorts before true, so a descending sort lists those providers first.
 */
using Cyravex.Plugin.TstEcad;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.TstEcadExport;

public class IsSamplePluginComparer : IComparer<IQuadatoExportDataProvider> {
	private const string SamplePluginName = "SamplePlugin";

	/// <inheritdoc />
	public int Compare(IQuadatoExportDataProvider? x, IQuadatoExportDataProvider? y) {
		bool isSampleX = x!.GetType().Assembly.FullName?.Contains(SamplePluginName) ?? false;
		bool isSampleY = y!.GetType().Assembly.FullName?.Contains(SamplePluginName) ?? false;
		return isSampleX.CompareTo(isSampleY);
	}
}
