/*
 * Declares a controller that holds the motor's Technology and a set of optional feature flags.
 * Each feature has a Selected getter and setter pair, plus Available and Active queries; output
 * pulse frequency lacks the Available query. The last three connector queries are read-only Active
 * checks. The setters return void, and FeatureDataChanged is the interface's only notification.
 */
using Shared.Motor.DomainModel.Enums.AlienMotor;

namespace Desktop.Motor.UI.Backend.Interfaces.Alien;

public interface ISelectedFeaturesController
{
    Technology GetTechnology();
    void SetTechnology(Technology technology);
    bool IsSynchronousTechnology();
    bool IsRotatoryTechnology();
    bool IsLinearTechnology();

    bool GetOutputPulseFrequencyIsSelected();
    void SetOutputPulseFrequencyIsSelected(bool value);
    bool GetOutputPulseFrequencyIsActive();

    bool GetSpeedLimitMaxInducedVoltageIsSelected();
    void SetSpeedLimitMaxInducedVoltageIsSelected(bool value);
    bool GetSpeedLimitMaxInducedVoltageIsAvailable();
    bool GetSpeedLimitMaxInducedVoltageIsActive();

    bool GetPowerConnIsSelected();
    void SetPowerConnIsSelected(bool value);
    bool GetPowerConnIsAvailable();
    bool GetPowerConnIsActive();

    bool GetSignalConnIsSelected();
    void SetSignalConnIsSelected(bool value);
    bool GetSignalConnIsAvailable();
    bool GetSignalConnIsActive();

    bool GetPowerCableConnectorIsActive();
    bool GetPowerCableCrossSectionIsActive();
    bool GetSignalConnectorIsActive();

    event EventHandler FeatureDataChanged;
}
