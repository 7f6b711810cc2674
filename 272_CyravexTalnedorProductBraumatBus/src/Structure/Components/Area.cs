/*
 * Wraps an AreaModel and hands out AreaName and Infrastructure views over it. Both views get the
 * same model and localization service, so edits made through them land in the shared model. Each
 * property read builds a new wrapper.
 */
using Cyravex.Talnedor.Product.Braumat.Business.Localization;
using Cyravex.Talnedor.Product.Braumat.Business.Model.Configurator;

namespace Cyravex.Talnedor.Product.Braumat.Business.Structure.Components
{
    public class Area
    {
        private readonly ILocalizationService _localizationService;
        private readonly AreaModel _model;

        public Area( AreaModel model, ILocalizationService localizationService)
        {
            _model = model;
            _localizationService = localizationService;
        }

        public AreaName AreaName => new (_model, _localizationService);
        public Infrastructure Infrastructure => new (this._model.InfrastructureModel, this._localizationService);
    }
}
