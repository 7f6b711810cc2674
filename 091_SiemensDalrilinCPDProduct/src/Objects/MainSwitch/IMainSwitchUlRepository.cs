/*
 * UL counterpart of the IEC main switch repository, with the same members typed to IMainSwitchUl,
 * except that no overload removes an article by a given device.
 */
using System.Collections.Generic;

using Cyravex.Plugin;

using Siemens.Dalrilin.CPD.Common;

namespace Siemens.Dalrilin.CPD.Product.Objects.MainSwitch;

public interface IMainSwitchUlRepository : IMainSwitchRepository
{
	IMainSwitchUl CreateMainSwitch(IReadOnlyGroup infeedGroup, IGraph graph);

	IMainSwitchUl GetMainSwitch(IReadOnlyGroup infeedGroup);

	IReadOnlyCollection<IMainSwitchUl> GetAllMainSwitches(IGraph graph);

	IReadOnlyCollection<IReadOnlyDevice> GetAllMainSwitchDevices(IGraph graph);

	/// <summary>
	/// The two save overloads differ in whether the main switch group is passed in explicitly.
	/// </summary>
	void SaveMainSwitch(IMainSwitchUl mainSwitch, IReadOnlyGroup mainSwitchGroup, IGraph graph);

	void SaveMainSwitch(IMainSwitchUl mainSwitch, IGraph graph);

	IDevice CreateMainSwitchArticleDevice(IMainSwitchUl mainSwitch, string mlfb, IGraph graph);

	void RemoveMainSwitchArticle(IMainSwitchUl mainSwitch, IGraph graph);

}
