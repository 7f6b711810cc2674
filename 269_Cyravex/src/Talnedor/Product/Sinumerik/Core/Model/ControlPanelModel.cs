/*
 * Holds a settable list of control panel items, initialized empty rather than null.
 */
using System.Collections.Generic;

namespace Cyravex.Talnedor.Product.Sinumerik.Core.Model
{
    internal class ControlPanelModel
    {
        public List<ControlPanelModelItem> Items { get; set; } = new List<ControlPanelModelItem>();
    }
}
