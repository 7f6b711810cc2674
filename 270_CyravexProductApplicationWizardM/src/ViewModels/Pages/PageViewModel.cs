/*
 * Base for wizard pages: each implements Update to refresh from the model; texts default to empty
 * and the icon to PageIcon.None.
 */
using Cyravex.Product.ApplicationWizard.Mvvm;

namespace Cyravex.Product.ApplicationWizard.Modules.Configurator.ViewModels.Pages;

internal abstract class PageViewModel : ViewModelBase
{
    public abstract void Update();
    public virtual string Description => "";
    public virtual string Header => "";
    public virtual string Title => "";
    public virtual PageIcon Icon => PageIcon.None;
}
