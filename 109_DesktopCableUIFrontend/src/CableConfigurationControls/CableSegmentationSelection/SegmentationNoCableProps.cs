/*
 * Declares no members; its constructor passes the encoder flag and both text ids unchanged to
 * CableSegmentationPropsBase.
 */
using Desktop.Cable.UI.Frontend.Common;

namespace Desktop.Cable.UI.Frontend.CableConfigurationControls.CableSegmentationSelection;

public class SegmentationNoCableProps(bool hasEncoderOnMotorSite, string textIdSegmentationName, string textIdMostLeftPart) : CableSegmentationPropsBase(hasEncoderOnMotorSite, textIdSegmentationName, textIdMostLeftPart);
