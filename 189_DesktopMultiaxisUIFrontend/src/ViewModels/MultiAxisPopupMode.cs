/*
 * Lists the axis-configuration changes a multi-axis popup can show. Values start at one, so zero
 * matches no named member.
 */
namespace Desktop.Multiaxis.UI.Frontend.ViewModels
{
    public enum MultiAxisPopupMode
    {
        SingleToCoupled = 1,
        CoupledToSingle = 2,
        SingleToMulti = 3,
        MultiToSingle = 4,
        CoupledToMulti = 5,
        MultiToCoupled = 6,
        PmbToMulti = 7,
        CoupledToExtraLowVoltageSingle = 8,
        MultiToExtraLowVoltageSingle = 9
    }
}
