/*
 * Declares writes to an axis's portfolio settings on top of its read-only view. It covers the
 * selection data, the calculated voltages, and the validation state and result for those voltages
 * and for group drive, each with its own delete. Selection data can be written directly or through
 * a graph the caller supplies. Both forms take the updated axis and Cu articles, and the load
 * model type may be null.
 */
using Cyravex.Plugin;
using Shared.Axis.ApplicationServices.VS_ValidateGroupDrive;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Axis;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.UpdateArticle;
using Shared.Common.Infrastructure.Commons;
using System.Collections.Generic;

namespace Shared.Axis.Infrastructure.Adapter.Interfaces
{
  public interface IPortfolioSettings : IReadOnlyPortfolioSettings
  {
    void SetSelectionData(PortfolioSelectionData data, ModelType? loadModelType,
                          IEnumerable<UpdatedDeviceArticles> updatedAxisArticles, IEnumerable<UpdatedDeviceArticles> updatedCuArticles);

    void SetSelectionDataInTransaction(IGraph graph, PortfolioSelectionData data, ModelType? loadModelType,
                          IEnumerable<UpdatedDeviceArticles> updatedAxisArticles, IEnumerable<UpdatedDeviceArticles> updatedCuArticles);
    void RemoveCountryPreselection();

    /// <summary>
    /// The minimum DC link voltage is nullable; the DC link voltage and minimum-temperature
    /// undervoltage are required.
    /// </summary>
    void SetCalculatedVoltages(double dcLinkVoltage, double minTempUndervoltage, double? dclinkMinVoltage);
    void SetValidationStateForCalculatedVoltages(ValidationState state);
    void SetValidationResultForCalculatedVoltages(ValidationResult result);
    void DeleteValidationStateForCalculatedVlotages();
    void DeleteValidationResultForCalculatedVoltages();

    void SetValidationResultForGroupDrive(ValidateGroupDriveResult result);
    void SetValidationStateForGroupDrive(ValidationState state);
    void DeleteValidationStateForGroupDrive();
    void DeleteValidationResultForGroupDrive();
  }
}
