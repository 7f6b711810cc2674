namespace Cyravex.SelectionTool.Platform.Data.XmlService;

using Cyravex.Business.SelectionTool.Model.ValueObjects;

/// <summary>
/// Interface for the migration service.
/// </summary>
public interface IMigrationService 
{
	/// <summary>
	/// Gets the exact mapping for the given mlfb.
	/// </summary>
	/// <param name="sourceDeviceFamily">The source device family.</param>
	/// <param name="targetDeviceFamily">The target device family.</param>
	/// <param name="articleMlfb">The article mlfb to migrate.</param>
	/// <returns>The target info.</returns>
	MigrationTargetInfo GetMappingForMlfb(string sourceDeviceFamily, string targetDeviceFamily, string articleMlfb);
	/// <summary>
	/// Asynchronous method for getting the exact mapping for all given mlfb.
	/// </summary>
	/// <param name="articleMlfbList">The list of mlfb to migrate.</param>
	/// <param name="callbackAction">The call back action.</param>
	void GetMappingsForMultibleMlfb(IEnumerable<string> articleMlfbList, Action<IList<KeyValuePair<string, MigrationTargetInfo>>> callbackAction);
	/// <summary>
	/// Get the upgrades information. The upgrade displayed in a message box.
	/// </summary>
	IEnumerable<MigrationUpgrade> GetUpgrades();

	/// <summary>
	/// This action has to be implemented by the client subscribing.
	/// </summary>
	event Action<int, int> ItemsMigratedChanged;
}
