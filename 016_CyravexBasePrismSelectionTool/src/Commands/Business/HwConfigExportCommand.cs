/*
 * Exports the hardware configuration of an Identifiable through an IHwConfigService that
 * ServiceLocator resolves on first use and caches.
 */
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Base.Prism.SelectionTool.Commands.Business;

public class HwConfigExportCommand : BaseCommand
{
    private IHwConfigService _businessCommandContext;

    private IHwConfigService BusinessCommandContext
    {
        get => _businessCommandContext ?? (_businessCommandContext = ServiceLocator.GetInstance<IHwConfigService>());
    }

    public Identifiable Identifiable { get; set; }

    public override bool CanExecute(object parameter)
    {
        // The parameter is used only while Identifiable is unset, so the first value set, by
        // property or by parameter, is kept for later calls.
        if (null == Identifiable && parameter is Identifiable) Identifiable = parameter as Identifiable;

        return BusinessCommandContext.OnHwConfigExportCanExecute(Identifiable);
    }

    public override void Execute(object parameter)
    {
        if (null == Identifiable && parameter is Identifiable) Identifiable = parameter as Identifiable;

        BusinessCommandContext.Export(Identifiable);
    }
}
