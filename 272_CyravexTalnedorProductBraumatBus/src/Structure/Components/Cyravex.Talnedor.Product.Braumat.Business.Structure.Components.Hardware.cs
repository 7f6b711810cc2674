/*
 * Wraps an ArticleModel for display and editing: Count reads and writes through to the model and
 * Mlfb is read through. Accessories is a deferred projection, so it builds new Accessory views on
 * each enumeration.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Talnedor.Product.Braumat.Business.Model.Configurator;

namespace Cyravex.Talnedor.Product.Braumat.Business.Structure.Components
{
    public class Hardware
    {
        public Hardware( ArticleModel articleModel)
        {
            ArticleModel = articleModel;
            Accessories = articleModel.Accessories.Select( a => new Accessory( a ));
        }
        public ArticleModel ArticleModel { get; }
        public int Count { get => ArticleModel.Count; set => ArticleModel.Count = value; }
        public IEnumerable<Accessory> Accessories { get; }
        public string Mlfb => this.ArticleModel.Mlfb;
    }
}
