/*
 * Holds a list of item strings that starts empty rather than null.
 */
using System.Collections.Generic;

namespace Cyravex.Talnedor.Product.Sinumerik.SinumerikOne.Documentation.Model
{
    public class DocumentationModel
    {
        public List<string> Items { get; set; } =
        [
        ];
    }
}
