using Cyravex.Talnedor.Base.UserSelection.Engine.ValueObjects;

namespace Cyravex.Talnedor.Base.UserSelection.Engine.Core;

/// <summary>
/// EventArgs carrying a calculated configurator result.
/// </summary>
public class ResultCalculatedEventArgsBase : EventArgs
{
	/// <summary>
	/// Constructor.
	/// </summary>
	/// <param name="result">The calculated result</param>
	public ResultCalculatedEventArgsBase(ConfiguratorResultBase result)
	{
		// The result is set once here; the private setter keeps it fixed for handlers.
		Result = result;
	}

	/// <summary>
	/// The calculated result.
	/// </summary>
	public ConfiguratorResultBase Result { get; private set; }
}
