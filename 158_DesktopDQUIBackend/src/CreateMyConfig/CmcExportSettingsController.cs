/*
 * Holds the export settings for one CmcExport: a topology name per relevant axis and a flag for
 * module article numbers. Initialize must run first to fill the item list from the export's axes
 * and stored flag. The setters change state only when the value differs, and then raise
 * ExportSettingsChanged. Every name change reruns the ambiguity check across all items.
 * StoreTopologyNames and ExportTopology hand the current (axis id, name) pairs and the flag to the
 * export.
 */
using Desktop.Common.UI.Backend.Controller;
using System;
using System.Collections.Generic;

namespace Desktop.DQ.UI.Backend.CreateMyConfig;

public class CmcExportSettingsController : ICmcExportSettingsController, IController
{
	public ICmcExport CmcExport { get; }

	private List<CmcTopologyNameItem> ItemList { get; } = new List<CmcTopologyNameItem>();

	private bool IncludeModuleArticleNumbers { get; set; } = true;

	public event EventHandler ExportSettingsChanged;

	public CmcExportSettingsController(ICmcExport cmcExport)
	{
		CmcExport = cmcExport;
	}

	public void SetTopologyName(string axisId, string topologyName)
	{
		// axisId must match an item in ItemList; Find returns null otherwise and the chained
		// member access throws.
		if (!(topologyName == ItemList.Find((CmcTopologyNameItem x) => x.AxisNameInfo.AxisId == axisId).AxisNameInfo.TopologyName))
		{
			UpdateTopologyNameItems(axisId, topologyName);
			NotifySettingsChanged();
		}
	}

	public List<CmcTopologyNameItem> GetTopologyNameItems()
	{
		return ItemList;
	}

	public void ResetTopologyNames()
	{
		SetDefaultTopologyNames();
	}

	public void SetIncludeModuleArticleNumbers(bool value)
	{
		if (value != IncludeModuleArticleNumbers)
		{
			IncludeModuleArticleNumbers = value;
			NotifySettingsChanged();
		}
	}

	public bool GetIncludeModuleArticleNumbers()
	{
		return IncludeModuleArticleNumbers;
	}

	public void StoreTopologyNames()
	{
		CmcExport.StoreTopoNames(GetTopoNames(), IncludeModuleArticleNumbers);
	}

	public void ExportTopology()
	{
		CmcExport.ExportCmc(GetTopoNames(), IncludeModuleArticleNumbers);
	}

	private List<(string, string)> GetTopoNames()
	{
		List<(string, string)> list = new List<(string, string)>();
		foreach (CmcTopologyNameItem item in ItemList)
		{
			list.Add((item.AxisNameInfo.AxisId, item.AxisNameInfo.TopologyName));
		}
		return list;
	}

	private void SetDefaultTopologyNames()
	{
		ItemList.Clear();
		foreach (CmcAxisNameInfo relevantAxis in CmcExport.GetRelevantAxes())
		{
			// The with expression copies the record with its default name in place of the current
			// one, leaving the axis's other data as returned.
			CmcAxisNameInfo axisNameInfo = relevantAxis with
			{
				TopologyName = relevantAxis.DefaultTopologyName
			};
			ItemList.Add(new CmcTopologyNameItem(axisNameInfo));
		}
		CheckTopologyNames();
		NotifySettingsChanged();
	}

	private void UpdateTopologyNameItems(string axisId, string topologyName)
	{
		ItemList.Find((CmcTopologyNameItem x) => x.AxisNameInfo.AxisId == axisId).UpdateTopologyName(topologyName);
		CheckTopologyNames();
	}

	/// <summary>
	/// All items are rechecked, because renaming one axis can make another item's name ambiguous or
	/// clear it. For example, if A and B are both named X and B is renamed to Y, A's flag is
	/// cleared.
	/// </summary>
	private void CheckTopologyNames()
	{
		foreach (CmcTopologyNameItem item in ItemList)
		{
			bool value = CheckTopologyNameAmbiguity(item);
			item.SetTopologyNameIsAmbiguous(value);
		}
	}

	private bool CheckTopologyNameAmbiguity(CmcTopologyNameItem item)
	{
		return CheckTopologyNameAmbiguity(item?.AxisNameInfo.TopologyName);
	}

	private bool CheckTopologyNameAmbiguity(string topologyName)
	{
		// A name counts as ambiguous when at least two items carry it, the checked item included;
		// e.g. names X, X, Y flag both X items and not Y.
		return ItemList.FindAll((CmcTopologyNameItem x) => x.AxisNameInfo.TopologyName == topologyName).Count > 1;
	}

	private void NotifySettingsChanged()
	{
		this.ExportSettingsChanged?.Invoke(this, EventArgs.Empty);
	}

	/// <summary>
	/// Unlike ResetTopologyNames, this keeps each axis's stored topology name and raises no change
	/// event.
	/// </summary>
	public void Initialize()
	{
		foreach (CmcAxisNameInfo relevantAxis in CmcExport.GetRelevantAxes())
		{
			ItemList.Add(new CmcTopologyNameItem(relevantAxis));
		}
		IncludeModuleArticleNumbers = CmcExport.GetIncludeOrderNumbers();
		CheckTopologyNames();
	}

	public void Deinitialize()
	{
	}
}
