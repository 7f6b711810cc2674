/*
 * Copies seven axis, spindle, channel and mode-group counts from an AxesModel828D onto device
 * properties. Both execute checks return true for any parameter, null included, so they never
 * block execution, and every value is written even when unchanged. The base class then returns the
 * device as the result fact and names the transaction with this command's CommandActionContext.
 */
using Cyravex.Base.SelectionTool;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Graph;
using Cyravex.Messaging;
using Cyravex.Talnedor.Product.Sinumerik.Sinumerik828D.MotionControl.Model;

namespace Cyravex.Talnedor.Product.Sinumerik.Core.Persistence;

internal class Update828DAxesCommand : UpdateCommandBase
{
    private readonly AxesModel828D _model;

    /// <summary>
    /// ProductService is left unset; execution only writes device properties and creates no
    /// articles, so nothing here reads it.
    /// </summary>
    public Update828DAxesCommand(Device device, AxesModel828D model, ISolutionGraph solutionGraph, ISolutionGraphAppComponent solutionGraphAppComponent, IMessenger messenger) : base(device)
    {
        SolutionGraph = solutionGraph;
        SolutionGraphAppComponent = solutionGraphAppComponent;
        Messenger = messenger;
        _model = model;
    }

    protected override string CommandActionContext { get; } = "Sinumerik.Update828DAxes";

    protected override bool CanExecuteInternal(object? parameter)
    {
        return true;
    }

    protected override bool CheckExecuteParameter(object? parameter)
    {
        return CheckExecuteParameterInternal(parameter);
    }
    /// <summary>
    /// Internal so that code in the same assembly can query the check directly; it accepts any
    /// parameter.
    /// </summary>
    internal bool CheckExecuteParameterInternal(object? parameter)
    {
        return true;
    }

    public override void ExecuteWithoutTransaction()
    {
        Device.SetProperty("NcPositionAxes", _model.NcPositionAxes);
        Device.SetProperty("NcFeedAxes", _model.NcFeedAxes);
        Device.SetProperty("NcSpindles", _model.NcSpindles);
        Device.SetProperty("NcAuxiliarySpindles", _model.NcAuxiliarySpindles);
        Device.SetProperty("MachiningChannels", _model.MachiningChannels);
        Device.SetProperty("HandlingChannels", _model.HandlingChannels);
        Device.SetProperty("ModeGroups", _model.ModeGroups);
    }
}
