// Written for this build: the feature flag of the ECAD export quota (TstEcadExportService), written like 016's
// TstEcadAwsExportFeature; its ids are new to this build.
using System;
using Cyravex.Shared.FeatureFlag;

namespace Cyravex.SelectionTool.Platform.TstEcadExport.Core;

public class TstEcadContingentFeature : Feature
{
    public override Guid Id { get; } = Guid.Parse("5B0E3C52-7E41-4F0A-9D7B-2C8E1A4F6D93");

    private TstEcadContingentFeature()
    {
    }

    public static TstEcadContingentFeature Instance { get; } = new TstEcadContingentFeature();

    public static FeatureMode DefaultMode { get; } = Feature.Create(new Guid("C4A1D7E2-3B58-4F96-A0E3-7D2B9C61F845"));

    public static FeatureMode EnabledMode { get; } = Feature.Create(new Guid("8E6F2A94-D1C3-4B75-9F08-3A5E7C2D1B60"));
}
