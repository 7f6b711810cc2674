/*
 * Holds the application mode fixed at construction and answers whether it is ASP.NET or WPF by
 * comparing against that stored value.
 */
using Cyravex.Business.App;

namespace Cyravex.SelectionTool.Program.App;

public class ApplicationMode : IApplicationMode
{
    private readonly AppMode _appMode;

    public ApplicationMode(AppMode mode)
    {
        _appMode = mode;
    }

    public AppMode GetMode()
    {
        return _appMode;
    }

    public bool IsAspNetApplication => _appMode == AppMode.AspNet;
    
    public bool IsWpfApplication => _appMode == AppMode.Wpf;
}
