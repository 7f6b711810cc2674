/*
 * IEC main switch repository: it creates, reads and saves the switch of an infeed group, lists all
 * switches and their devices in a graph, and manages the switch's ordered article.
 */
using System.Collections.Generic;

using Cyravex.Plugin;

using Siemens.Dalrilin.CPD.Common;

namespace Siemens.Dalrilin.CPD.Product.Objects.MainSwitch;

public interface IMainSwitchIecRepository : IMainSwitchRepository
{
	IMainSwitchIec CreateMainSwitch(IReadOnlyGroup infeedGroup, IGraph graph);

	IMainSwitchIec GetMainSwitch(IReadOnlyGroup infeedGroup);

	IReadOnlyCollection<IMainSwitchIec> GetAllMainSwitches(IGraph graph);

	IReadOnlyCollection<IReadOnlyDevice> GetAllMainSwitchDevices(IGraph graph);

	void SaveMainSwitch(IMainSwitchIec mainSwitch, IReadOnlyGroup mainSwitchGroup, IGraph graph);

	void SaveMainSwitch(IMainSwitchIec mainSwitch, IGraph graph);

	IDevice CreateMainSwitchArticleDevice(IMainSwitchIec mainSwitch, string mlfb, IGraph graph);

	void RemoveMainSwitchArticle(IMainSwitchIec mainSwitch, IGraph graph);

	/// <summary>
	/// This overload names the device whose article is removed, and the UL repository has no
	/// counterpart to it.
	/// </summary>
	void RemoveMainSwitchArticle(IMainSwitchIec mainSwitch, IReadOnlyDevice device, IGraph graph);
}
