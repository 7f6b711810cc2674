/*
 * Keeps a configurator model consistent and passes its rule result to the status service. Update
 * only runs the corrections, while UpdateOnTransactionCompleted runs them and then evaluates the
 * rule. Because of that order, the rule always sees the corrected model.
 */
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.Braumat.Business.Corrections;
using Cyravex.Talnedor.Product.Braumat.Business.Localization;
using Cyravex.Talnedor.Product.Braumat.Business.Model.Configurator;
using Cyravex.Talnedor.Product.Braumat.Business.Rules;

namespace Cyravex.Talnedor.Product.Braumat.Business;

public class Engine
{
   private readonly IStatusCalculationService _statusCalculationService;
   private readonly ILocalizationService _localizationService;

   public Engine(IStatusCalculationService statusCalculationService, ILocalizationService localizationService)
   {
      _statusCalculationService = statusCalculationService;
      _localizationService = localizationService;
   }

   public void Update(BraumatModel model, IReadOnlyDevice device)
   {
      UpdateModel(model);
   }

   /// <summary>
   /// The corrections run in this fixed order, and each one sees the model as the ones before it
   /// left it, so reordering them can change the result.
   /// </summary>
   private void UpdateModel(BraumatModel model)
   {
      InfrastructureCountsCorrection.Apply(model, _localizationService);
      DeliveryModeMlfbCorrection.Apply(model);
      SqlCorrection.Apply(model);
      ServerCountCorrection.Apply(model);
      ClientCountCorrection.Apply(model);
      PcuCountCorrection.Apply(model);
   }

   public void UpdateOnTransactionCompleted(BraumatModel model, IReadOnlyDevice device)
   {
      UpdateModel(model);
      UpdateStatus(model, device);
   }

   /// <summary>
   /// The rule's Guid is passed as the key that identifies this result to the status service.
   /// </summary>
   private void UpdateResult(IReadOnlyDevice device, BraumatRule rule)
   {
      _statusCalculationService.UpdateResult(device, rule.Guid, rule);
   }

   private void UpdateStatus(BraumatModel model, IReadOnlyDevice device)
   {
      UpdateResult(device, new TooManyPcusRule(model));
   }
}
