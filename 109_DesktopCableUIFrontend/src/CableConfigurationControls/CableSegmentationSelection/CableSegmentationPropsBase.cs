// Missing from the first commit: the base of the cable segmentation kinds, holding what their constructors pass on.
namespace Desktop.Cable.UI.Frontend.CableConfigurationControls.CableSegmentationSelection;

/// <summary>
/// A cable segmentation: whether the encoder sits on the motor side, and the text ids of its name and of its
/// left-most part.
/// </summary>
public abstract class CableSegmentationPropsBase(bool hasEncoderOnMotorSite, string textIdSegmentationName, string textIdMostLeftPart)
{
    public bool HasEncoderOnMotorSite { get; } = hasEncoderOnMotorSite;

    public string TextIdSegmentationName { get; } = textIdSegmentationName;

    public string TextIdMostLeftPart { get; } = textIdMostLeftPart;
}
