namespace Cyravex.SelectionTool.Platform.Data.XmlDatabaseService;

/// <summary>
/// Cache for <see cref="XmlDatabaseService"/>
/// </summary>
public interface IDataCache
{
	/// <summary>
	/// Clears all caches.
	/// </summary>
	void Clear();
}
