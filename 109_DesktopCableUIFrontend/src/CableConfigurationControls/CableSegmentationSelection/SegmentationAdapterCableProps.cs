/*
 * Forwards the encoder flag and both text ids unchanged to CableSegmentationPropsBase and declares
 * no members of its own.
 */
using Desktop.Cable.UI.Frontend.Common;

namespace Desktop.Cable.UI.Frontend.CableConfigurationControls.CableSegmentationSelection;

public class SegmentationAdapterCableProps(bool hasEncoderOnMotorSite, string textIdSegmentationName, string textIdMostLeftPart) : CableSegmentationPropsBase(hasEncoderOnMotorSite, textIdSegmentationName, textIdMostLeftPart);
