namespace Cyravex.Talnedor.Product.MallProductsConfigurator.Core.Configurator
{
	/// <summary>
	/// Interface for a external Dt configurator.
	/// </summary>
	public interface IExternalConfigurator
	{
		/// <summary>
		/// Provides the initial data
		/// </summary>
		/// <returns>Some initial data.</returns>
		InitialData InitialData();

		/// <summary>
		/// Provides all required text ids
		/// </summary>
		TextIds TextIds { get; }

		/// <summary>
		/// Create the html content to use for DT configuration.
		/// </summary>
		/// <param name="suggestedKmat">KMat that is suggested to the user.</param>
		/// <returns>HTML content</returns>
		string HtmlContent(string suggestedKmat);

		/// <summary>
		/// Evaluate the response from DT to come to a decision what to do next.
		/// </summary>
		/// <param name="result">Result json string from DT.</param>
		/// <returns>Parsed response arguments.</returns>
		ValueObjects.DtConfigurationResultArgument ProcessResult(string result);
	}
}
