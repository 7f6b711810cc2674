// TstEcadAwsExportFeature: the feature flag of the cloud ECAD export (export tasks module, menu and tool bar), written
// like the order list's DriveTrainExportFeature; its ids are new to this build.
using System;
using Cyravex.Shared.FeatureFlag;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.TstEcadExport
{
    public class TstEcadAwsExportFeature : Feature
    {
        public override Guid Id { get; } = Guid.Parse("70BC315B-D1E7-447D-B3C3-B5B8BB90CB0B");

        private TstEcadAwsExportFeature()
        { }

        public static TstEcadAwsExportFeature Instance { get; } = new TstEcadAwsExportFeature();

        public static FeatureMode DefaultMode { get; } = Feature.Create(new Guid("2624647B-A0E7-4EE9-838B-699C959BAB38"));

        public static FeatureMode EnabledMode { get; } = Feature.Create(new Guid("EE72FDB2-36A7-4740-B96A-685CEE08E964"));
    }
}
