/*
 * Relays its three constructor arguments unchanged to CableSegmentationPropsBase and defines no
 * fields, properties or methods of its own.
 */
using Desktop.Cable.UI.Frontend.Common;

namespace Desktop.Cable.UI.Frontend.CableConfigurationControls.CableSegmentationSelection;

public class SegmentationTwoExtensionCablesProps(bool hasEncoderOnMotorSite, string textIdSegmentationName, string textIdMostLeftPart) : CableSegmentationPropsBase(hasEncoderOnMotorSite, textIdSegmentationName, textIdMostLeftPart);
