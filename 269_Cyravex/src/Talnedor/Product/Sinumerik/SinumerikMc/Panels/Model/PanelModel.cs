/*
 * Data record for one panel. It holds the panel's Mlfb, a ContainerId and an accessory list that
 * starts empty rather than null, so callers can clear it and add to it directly.
 */
using System.Collections.Generic;

namespace Cyravex.Talnedor.Product.Sinumerik.SinumerikMc.Panels.Model
{
    internal class PanelModel
    {
        #region Properties

        public List<PanelAccessoryModel> Accessories { get; set; } = new List<PanelAccessoryModel>();

        public string Mlfb { get; set; }

        public string ContainerId { get; set; }

        #endregion
    }
}
