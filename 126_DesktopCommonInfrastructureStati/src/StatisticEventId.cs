/*
 * Lists usage events with fixed integer codes, grouped in blocks of ten per kind of action; the
 * integer value is what gets recorded.
 */
namespace Desktop.Common.Infrastructure.Statistics;

public enum StatisticEventId
{
    AxisCreatesViaTstCatalog = 1,
    AxisCreatedViaDriveOverview = 2,
    ObjectCreationViaProjectTree = 10,
    ObjectCreationViaDriveOverview = 11,
    ObjectCreationViaCatalog = 12,
    BasetypeSelectedViaDoubleClick = 20,
    BasetypeSelectedViaSelectButton = 21,
    DcLinkCreatedViaDriveOverview = 30,
    ControlElectronicsCreatedViaDriveOverview = 40,
    NavigateByNextButton = 50,
    PowerSupply24VCreatedViaDriveOverview = 60,
}
