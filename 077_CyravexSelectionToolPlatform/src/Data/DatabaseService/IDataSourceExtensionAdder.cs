using Cyravex.Base.Prism.SelectionTool.Plugin.Bootstrapping;

namespace Cyravex.SelectionTool.Platform.Data.DatabaseService;

/// <summary>
/// Interface for <see cref="IDataSourceExtension"/>
/// </summary>
public interface IDataSourceExtensionAdder
{
	/// <summary>
	/// Adds a <see cref="DataSource"/>
	/// </summary>
	/// <param name="dataSource">The data source.</param>
	void Add(DataSource dataSource);

	/// <summary>
	/// Adds a <see cref="DataSource"/>
	/// </summary>
	/// <param name="dataSources">The data sources.</param>
	void Add(IEnumerable<DataSource> dataSources);
}
