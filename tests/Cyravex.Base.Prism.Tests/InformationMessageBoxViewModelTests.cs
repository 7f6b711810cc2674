using Cyravex.Base.Prism.SelectionTool.Plugin.Popups;
using Cyravex.Base.Prism.SelectionTool.Plugin.Popups.AcknowledgedHandlers;
using Cyravex.Base.Prism.SelectionTool.Plugin.Popups.ViewModels;
using Cyravex.Windows.Prism.Popup;
using Xunit;

namespace Cyravex.Base.Prism.Tests;

/// <summary>The information box's "never show again" checkbox, recorded when the box closes with OK.</summary>
public class InformationMessageBoxViewModelTests
{
    /// <summary>The box as its owner opens it: registered for its close event.</summary>
    private sealed class OpenedBox : InformationMessageBoxViewModel
    {
        public OpenedBox(IMessageBoxData data) : base(data) => RegistEvents();
    }

    [Theory]
    [InlineData(true, true)]
    [InlineData(false, false)]
    public void OkRecordsTheAcknowledgementOnlyWhenNeverShowAgainIsTicked(bool ticked, bool acknowledged)
    {
        var handler = new SessionAcknowledgedHandler();
        var box = new OpenedBox(new MessageBoxData("Note", "Text", handler)) { IsAcknowledged = ticked };

        box.ClosePopup(PopupCloseStates.OkCommand);

        Assert.Equal(acknowledged, handler.IsAcknowledged());
        Assert.Equal(acknowledged, new InformationMessageBoxViewModel(new MessageBoxData("Note", "Text", handler)).AutoClose);
    }
}
