// IDesktopNewsPopUpService: the interface that DesktopNewsPopUpService implements and its callers use (missing from the first commit).

namespace Cyravex.Base.Prism.SelectionTool.Services;

public interface IDesktopNewsPopUpService
{

}
