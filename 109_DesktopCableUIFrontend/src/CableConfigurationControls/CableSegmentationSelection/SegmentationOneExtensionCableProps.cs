/*
 * Adds nothing to CableSegmentationPropsBase; the encoder flag and the two text ids go to its
 * constructor as given.
 */
using Desktop.Cable.UI.Frontend.Common;

namespace Desktop.Cable.UI.Frontend.CableConfigurationControls.CableSegmentationSelection;

public class SegmentationOneExtensionCableProps(bool hasEncoderOnMotorSite, string textIdSegmentationName, string textIdMostLeftPart) : CableSegmentationPropsBase(hasEncoderOnMotorSite, textIdSegmentationName, textIdMostLeftPart);
