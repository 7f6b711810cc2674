/*
 * Defines one feature as a single shared instance with two modes built from fixed identifiers, and
 * maps the active mode to a revision number of the help topics.
 */
using System;
using Cyravex.Shared.FeatureFlag;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Information.Helper
{
    /// <summary>
    /// Feature zur Aktivierung des neuen Hilfethemen.
    /// </summary>
    internal sealed class MedapsTopicsFeature : Feature
    {
        /// <summary>
        /// The private constructor leaves Instance as the only object of this feature.
        /// </summary>
        private MedapsTopicsFeature()
        {
            
        }

        public static MedapsTopicsFeature Instance { get; } = new MedapsTopicsFeature();

        public static FeatureMode DefaultMode { get; } = Feature.Create(Guid.Parse("268A2DD1-DC32-47A4-8B4B-6901F9BC8036"));

        public static FeatureMode Revision2Mode { get; } = Feature.Create(Guid.Parse("C7CB4B88-748E-4A3A-86FB-D37A66DDFA7D"));

        public override Guid Id { get; } = Guid.Parse("02008BBD-8AA0-4F08-88DD-FC43384B9254");

        /// <summary>
        /// Returns 2 only when activeMode equals Revision2Mode; DefaultMode and any other mode give
        /// 1.
        /// </summary>
        public int GetRevision(FeatureMode activeMode)
        {
            if (activeMode == Revision2Mode)
            {
                return 2;
            }

            return 1;
        }
    }
}
