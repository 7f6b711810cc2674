namespace Desktop.Common.Infrastructure.PrintingModule.Interfaces
{
    /// <summary>
    /// Data source of the control-unit topology report (general labels of the control unit device).
    /// </summary>
    public interface IControlUnitDataSource : IBaseDataSource
    {
    }
}
