/*
 * Popup row for one technology configuration: the configuration id is translated into the axis
 * label, and Total is the count times the credit cost, for example 3 × 5 = 15.
 */
using Cyravex.Business.SelectionTool.Model.ValueObjects;using Cyravex.Talnedor.Product.CpuAssistant.Core;using Cyravex.Windows.Prism;

namespace Cyravex.Talnedor.Product.CpuAssistant.Base.ViewModels.Popups
{
  internal class CreditViewModel : ViewModelBase
  {
    private readonly TechnologyConfiguration _configuration;
    private readonly ICpuAssistantCore _core;

    public CreditViewModel(TechnologyConfiguration configuration, ICpuAssistantCore core)
    {
      _configuration = configuration;
      _core = core;
    }

    public string Axis => _core.ProgramTextProvider.GetText(_configuration.Id);
    public int Count => _configuration.Count.AsInt();
    public int CreditCost => _configuration.CreditCost.AsInt();
    public int Total => Count * CreditCost;
  }
}
