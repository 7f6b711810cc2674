/*
 * Copies the axis figures of an AxesModelMc onto the device as named properties. The constructor
 * hands the graph, app component and messenger to the base-class properties and keeps the model.
 * Both execution checks return true for any parameter, so this class adds no precondition.
 * ExecuteWithoutTransaction then writes thirteen properties in one pass.
 */
using Cyravex.Base.SelectionTool;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Messaging;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikMc.MotionControl.Model;

namespace Cyravex.Talnedor.Product.Sinumerik.Core.Persistence
{
    internal class UpdateMcAxesCommand : UpdateCommandBase
    {
        /// <summary>
        /// Model whose values are written to the device on execution; it is read only there.
        /// </summary>
        private readonly AxesModelMc _model;

        public UpdateMcAxesCommand(Device device, AxesModelMc model, ISolutionGraph solutionGraph,
            ISolutionGraphAppComponent solutionGraphAppComponent, IMessenger messenger) : base(device)
        {
            SolutionGraph = solutionGraph;
            SolutionGraphAppComponent = solutionGraphAppComponent;
            Messenger = messenger;

            _model = model;
        }

        /// <summary>
        /// This key is also used by UpdateOneAxesCommand.
        /// </summary>
        protected override string CommandActionContext => "Sinumerik.UpdateMcAxes";

        /// <summary>
        /// Always true, whatever the parameter.
        /// </summary>
        protected override bool CanExecuteInternal(object parameter)
        {
            return true;
        }

        /// <summary>
        /// Always true, so execution is never skipped by comparing the model with the current
        /// device values.
        /// </summary>
        protected override bool CheckExecuteParameter(object parameter)
        {
            return true;
        }

        public override void ExecuteWithoutTransaction()
        {
            // Each model value goes under a fixed property name on the device. Renaming a key here
            // changes where the value is stored.
            Device.SetProperty("NcPositionAxes", _model.NcPositionAxes);
            Device.SetProperty("CamTracks", _model.CamTracks);
            Device.SetProperty("ExternalEncoders", _model.ExternalEncoders);
            Device.SetProperty("MeasuringInputs", _model.MeasuringInputs);
            Device.SetProperty("NcFeedAxes", _model.NcFeedAxes);
            Device.SetProperty("NcSpindles", _model.NcSpindles);
            Device.SetProperty("OutputCams", _model.OutputCams);
            Device.SetProperty("PositionAxes", _model.PositionAxes);
            Device.SetProperty("RotationAxes", _model.RotationAxes);
            Device.SetProperty("SynchronizationAxes", _model.SynchronizationAxes);
            Device.SetProperty("ExternalPlcAuxiliaryAxes", _model.ExternalPlcAuxiliaryAxes);
            Device.SetProperty("NcAuxiliarySpindles", _model.NcAuxiliarySpindles);
            Device.SetProperty("DriveControlledAxes", _model.DriveControlledAxes);
        }
    }
}
