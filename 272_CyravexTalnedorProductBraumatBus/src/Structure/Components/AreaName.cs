/*
 * Exposes an area's name as a single StringOption, built once in the constructor as an
 * AreaNameOption over the given AreaModel.
 */
using Cyravex.Talnedor.Product.Braumat.Business.Localization;
using Cyravex.Talnedor.Product.Braumat.Business.Model.Configurator;
using Cyravex.Talnedor.Product.Braumat.Business.Structure.Options;

namespace Cyravex.Talnedor.Product.Braumat.Business.Structure.Components
{
	public class AreaName
    {
        public AreaName( AreaModel area, ILocalizationService localizationService)
        {
            this.Name = new AreaNameOption( area, localizationService );
        }
        public StringOption Name { get; }
    }
}
