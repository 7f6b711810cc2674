/*
 * Hands all three constructor arguments straight to CableSegmentationPropsBase; every property and
 * behavior comes from that base.
 */
using Desktop.Cable.UI.Frontend.Common;

namespace Desktop.Cable.UI.Frontend.CableConfigurationControls.CableSegmentationSelection;

public class SegmentationBasicCableProps(bool hasEncoderOnMotorSite, string textIdSegmentationName, string textIdMostLeftPart) : CableSegmentationPropsBase(hasEncoderOnMotorSite, textIdSegmentationName, textIdMostLeftPart);
