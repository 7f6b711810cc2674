/*
 * Declares the ELV integrated converter toggle. The private constructor leaves Instance as the
 * only object of this type, and the two static modes come from fixed GUIDs, which
 * FeatureToggleState checks against EnabledMode.
 */
using System;
using Cyravex.Shared.FeatureFlag;

namespace Shared.Plugin.Features
{
    /// <summary>
    /// Feature to support S110 Converter as integrated Converter
    /// </summary>
    public class ELVIntegratedConverter : Feature
    {
        private ELVIntegratedConverter()
        {
        }

        public static FeatureMode DefaultMode { get; } = Create(Guid.Parse("4527D3CA-E558-4C90-B01B-F4A07AEF0799"));

        public static FeatureMode EnabledMode { get; } = Create(Guid.Parse("FC9E5E7A-C716-4913-B868-B9460AA05C88"));

        public static ELVIntegratedConverter Instance { get; } = new ELVIntegratedConverter();

        public override Guid Id => Guid.Parse("7C328F78-428F-478C-B433-76AF4E06D6DA");
    }
}
