/*
 * One table row of the external radial force view: four editable inputs plus two computed outputs,
 * resulting radial force and max torque. Each is wrapped as a nullable pinable double view model.
 * Every setter goes through SetProperty, so bound cells update when a cell object is replaced.
 */
using Desktop.Common.UI.Controls.SizerTable;
using Desktop.Common.UI.Frontend.ViewModels;
using Microsoft.Practices.Prism.Mvvm;

namespace Desktop.Load.UI.Frontend.MechanicalSystems.ExtendedChecks.ViewModels;

public class ExternalRadialForceDataModel : BindableBase, ISizerIndexableComposition
{
    private NullablePinableDoubleViewModel _pitchDiameter;
    private NullablePinableDoubleViewModel _additionalFactor;
    private NullablePinableDoubleViewModel _transmissionAngle;
    private NullablePinableDoubleViewModel _maxTorque;
    private NullablePinableDoubleViewModel _resultingRadialForce;
    private NullablePinableDoubleViewModel _leverArm;
    private int _index;

    public NullablePinableDoubleViewModel PitchDiameter { get => _pitchDiameter; set => SetProperty(ref _pitchDiameter, value); }
    public NullablePinableDoubleViewModel AdditionalFactor { get => _additionalFactor; set => SetProperty(ref _additionalFactor, value); }
    public NullablePinableDoubleViewModel TransmissionAngle { get => _transmissionAngle; set => SetProperty(ref _transmissionAngle, value); }
    public NullablePinableDoubleViewModel MaxTorque { get => _maxTorque; set => SetProperty(ref _maxTorque, value); }
    public NullablePinableDoubleViewModel ResultingRadialForce { get => _resultingRadialForce; set => SetProperty(ref _resultingRadialForce, value); }
    public NullablePinableDoubleViewModel LeverArm { get => _leverArm; set => SetProperty(ref _leverArm, value); }
    /// <summary>
    /// Row position in the table; the owning view model builds exactly one row and gives it index
    /// 0.
    /// </summary>
    public int Index { get => _index; set => SetProperty(ref _index, value); }
}
