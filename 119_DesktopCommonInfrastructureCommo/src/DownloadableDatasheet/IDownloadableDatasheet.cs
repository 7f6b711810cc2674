namespace Desktop.Common.Infrastructure.Commons.DownloadableDatasheet;

/// <summary>
/// Builds datasheet links for one of two configured targets.
/// </summary>
public interface IDownloadableDatasheet
{
	/// <summary>
	/// Configures the datasheet to be linked to either the siemens or the erpnet website
	/// </summary>
	/// <param name="useSiemensUrl">Whether to generate links to the siemens or the erpnet website</param>
	void Configure(bool useSiemensUrl);

	/// <summary>
	/// Generates the url by taking the values and filling in said values according to the parameter array
	/// </summary>
	/// <param name="parameters">The relevant parameters</param>
	/// <returns>A link to the desired datasheet page</returns>
	string GenerateLink(params string[] parameters);
}
