// Missing from the first commit: the product data that plug-ins add (their DataSources) seen as one source; 267 creates it,
// registers it as IDataSourceExtension and adds the plug-ins' data sources once they are loaded.
using System.Globalization;
using Cyravex.Base.Prism.SelectionTool.Plugin.Bootstrapping;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Shared.Units;

namespace Cyravex.SelectionTool.Platform.Data.DatabaseService;

public class DataSourceExtension : IDataSourceExtension, IDataSourceExtensionAdder
{
	private readonly List<DataSource> _dataSources = new();

	public void Add(DataSource dataSource) => _dataSources.Add(dataSource);

	public void Add(IEnumerable<DataSource> dataSources) => _dataSources.AddRange(dataSources);

	public IEnumerable<ICatalogItem> GetCatalogItems(ICatalogItem parent) =>
		_dataSources.SelectMany(dataSource => dataSource.GetCatalogEntries(parent)).ToList();

	public IEnumerable<string> GetDeviceTypeIds() => _dataSources.SelectMany(dataSource => dataSource.GetDeviceTypeIds()).ToList();

	public IEnumerable<Tuple<string, string>> GetGroups() => _dataSources.SelectMany(dataSource => dataSource.GetGroups()).ToList();

	public IEnumerable<Tuple<string, string, object>> GetGraphics(string id, ImageTypes imageType) =>
		_dataSources.SelectMany(dataSource => dataSource.GetGraphics(id, imageType)).ToList();

	public IEnumerable<KeyValuePair<string, string>> GetProductTexts(CultureInfo culture) =>
		_dataSources.SelectMany(dataSource => dataSource.GetProductTexts(culture)).ToList();

	public IEnumerable<Tuple<string, string, ValueWithUnit>> GetProperties() =>
		_dataSources.SelectMany(dataSource => dataSource.GetProperties()).ToList();
}
