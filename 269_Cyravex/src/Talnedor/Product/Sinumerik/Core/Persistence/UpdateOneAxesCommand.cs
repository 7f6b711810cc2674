/*
 * Copies the axis, channel and memory figures of an AxesModelOne onto the device as named
 * properties. The constructor hands the graph, app component and messenger to the base-class
 * properties and keeps the model. Both execution checks return true for any parameter, so
 * execution never depends on whether the values changed. ExecuteWithoutTransaction writes sixteen
 * properties. Twelve of them share their keys with UpdateMcAxesCommand, plus mode groups,
 * machining channels and the two RAM values.
 */
using Cyravex.Base.SelectionTool;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Messaging;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikOne.MotionControl.Model;

namespace Cyravex.Talnedor.Product.Sinumerik.Core.Persistence
{
    internal class UpdateOneAxesCommand : UpdateCommandBase
    {
        /// <summary>
        /// Model read only by ExecuteWithoutTransaction.
        /// </summary>
        private readonly AxesModelOne _model;

        public UpdateOneAxesCommand(Device device, AxesModelOne model, ISolutionGraph solutionGraph,
            ISolutionGraphAppComponent solutionGraphAppComponent, IMessenger messenger) : base(device)
        {
            SolutionGraph = solutionGraph;
            SolutionGraphAppComponent = solutionGraphAppComponent;
            Messenger = messenger;

            _model = model;
        }

        /// <summary>
        /// Shares its action context key with UpdateMcAxesCommand, even though the model type
        /// differs.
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
        /// Always true, so no comparison with the current device values takes place.
        /// </summary>
        protected override bool CheckExecuteParameter(object parameter)
        {
            return true;
        }

        public override void ExecuteWithoutTransaction()
        {
            // Each model value is stored under a fixed property key. The first twelve keys match
            // those written for the other model type.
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
            // These four keys are written only by this command, and the drive-controlled axes key
            // is not written here.
            Device.SetProperty("ModeGroups", _model.ModeGroups);
            Device.SetProperty("MachiningChannels", _model.MachiningChannels);
            Device.SetProperty("CncRam", _model.CncRam);
            Device.SetProperty("PlcRam", _model.PlcRam);
        }
    }
}
