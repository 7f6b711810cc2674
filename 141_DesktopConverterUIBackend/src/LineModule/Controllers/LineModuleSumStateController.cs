/*
 * Derives the summary validation state shown for the DC link's first line module. Initialize sets
 * that module as Device when present and then builds SumStateInformation from its validation
 * result.
 */
using System.Linq;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Converter.UI.Backend.Common.Controllers;
using Desktop.Converter.UI.Backend.Common.Models;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Converter.DomainModel.Common.Validation;
using Shared.Converter.DomainModel.LineModule.Validation;
using Shared.Converter.ApplicationServices.LineModule.VS_ValidateLineModule;
using Shared.Converter.Infrastructure.Adapter.Interfaces.LineModule;
using Shared.DCLink.Infrastructure.Adapter.Interfaces;
using Siemens.Sizer.ConfigurationEngineInterface;

namespace Desktop.Converter.UI.Backend.LineModule.Controllers
{
  public class LineModuleSumStateController : BaseSumStateController
  {
    public IReadOnlyDCLink DcLink { get; }

    #region Constructor

    public LineModuleSumStateController(IChangeObserver changeObserver, IReadOnlyDCLink dcLink) : base(changeObserver, null)
    {
      DcLink = dcLink;
    }

    #endregion

    #region Methods

    /// <summary>
    /// Initializes this instance.
    /// </summary>
    public override void Initialize()
    {
      var lineModule = DcLink.GetLineModules().FirstOrDefault();
      if (lineModule != null)
      {
        // Without a line module, Device keeps its previous value, but the state is still computed.
        Device = lineModule;
      }

      UpdateCompleteSumStateInformation();
    }

    /// <summary>
    /// Updates the complete SumStateInformation.
    /// </summary>
    protected override void UpdateCompleteSumStateInformation()
    {
      var validationResult = DcLink.GetLineModules().FirstOrDefault()?.GetValidationResult() as ValidateLineModuleResult;
      // Only an Error state from the configuration engine gives Unknown; no line module, no
      // result or a result of another type gives Ok.
      var result = validationResult?.ConfigurationEngineResult.State == ResultState.Error ? ValidationResult.Unknown : ValidationResult.Ok;
      // A fresh dimensioning status is created on each update, and the whole SumStateInformation
      // object is replaced rather than modified.
      var lineModuleDimensioningStatus = new LineModuleDimensioningStatus();
      SumStateInformation = new SumStateInformations(result, lineModuleDimensioningStatus);
    }
    #endregion
  }
}
