/*
 * Wraps one axis's name info for the settings list. It keeps an ambiguity flag that is set from
 * outside, and derives syntax validity from CmcNameHelper.IsTopoNameValid on every read.
 */
namespace Desktop.DQ.UI.Backend.CreateMyConfig;

public class CmcTopologyNameItem
{
	public CmcAxisNameInfo AxisNameInfo { get; private set; }

	public bool TopologyNameIsAmbiguous { get; private set; }

	public bool TopologyNameHasInvalidSyntax => !CmcNameHelper.IsTopoNameValid(AxisNameInfo.TopologyName);

	public CmcTopologyNameItem(CmcAxisNameInfo axisNameInfo)
	{
		AxisNameInfo = axisNameInfo;
		TopologyNameIsAmbiguous = false;
	}

	public void UpdateTopologyName(string topologyName)
	{
		AxisNameInfo = AxisNameInfo with
		{
			TopologyName = topologyName
		};
	}

	public void SetTopologyNameIsAmbiguous(bool value)
	{
		TopologyNameIsAmbiguous = value;
	}
}
