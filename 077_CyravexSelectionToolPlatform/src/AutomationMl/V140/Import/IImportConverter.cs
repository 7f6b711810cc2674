using Cyravex.Aml.Apc.V140.Interface;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V140.Import;

/// <summary>
/// Converts the given device.
/// </summary>
internal interface IImportConverter
{
	/// <summary>
	/// Converts the given <paramref name="automationDevice"/>.
	/// </summary>
	/// <param name="automationDevice">The device automation ml.</param>
	/// <param name="tstProject">The TstProject.</param>
	void ConvertDevice(IDevice automationDevice, Project tstProject);
}
