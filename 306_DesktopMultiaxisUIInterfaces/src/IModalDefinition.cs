using Desktop.Common.UI.Controls.SizerPluginPopUpService;

namespace Desktop.Multiaxis.UI.Interfaces;

/// <summary>A view model that describes the popup it is shown in.</summary>
public interface IModalDefinition
{
	SizerPopupDefinition GetPopupDefinition();
}
