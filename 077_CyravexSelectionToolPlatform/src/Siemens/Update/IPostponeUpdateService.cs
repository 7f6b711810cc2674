// Missing from the first commit: the interface of PostponeUpdateService and DummyPostponeUpdateService.
namespace Cyravex.SelectionTool.Platform.Siemens.Update;

public interface IPostponeUpdateService
{
    bool ShowPostponeDialog(UpdateInformation updateInformation);
}
