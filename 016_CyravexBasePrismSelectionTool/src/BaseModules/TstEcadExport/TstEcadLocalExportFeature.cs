// TstEcadLocalExportFeature: the feature flag of the local ECAD export (menu and portal entries of TstEcadLocalExportCommand),
// written like TstEcadAwsExportFeature beside it; its ids are new to this build.
using System;
using Cyravex.Shared.FeatureFlag;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.TstEcadExport
{
    public class TstEcadLocalExportFeature : Feature
    {
        public override Guid Id { get; } = Guid.Parse("3F6A2C81-94D5-4E0B-B7A2-6C1D8E5F9A34");

        private TstEcadLocalExportFeature()
        { }

        public static TstEcadLocalExportFeature Instance { get; } = new TstEcadLocalExportFeature();

        public static FeatureMode DefaultMode { get; } = Feature.Create(new Guid("A1C7E5D3-2B84-4F69-8E0A-5D3B7C9F1E26"));

        public static FeatureMode EnabledMode { get; } = Feature.Create(new Guid("D84B1F6E-7A23-4C95-B0E8-1F6C3A9D5B72"));
    }
}
