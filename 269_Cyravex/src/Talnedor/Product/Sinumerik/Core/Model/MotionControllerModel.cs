/*
 * Plain state holders: the selected controller with a disclaimer flag, and a control panel entry
 * identified by a Guid with its accessories and their counts. The Mlfb strings and the accessory
 * list start empty, not null.
 */
using System.Collections.Generic;

namespace Cyravex.Talnedor.Product.Sinumerik.Core.Model
{
    internal class MotionControllerModel : IDisclaimerModel
    {
        public string SelectedController { get; set; }
        public bool DisclaimerAccepted { get; set; }
    }

    internal class ControlPanelModelItem
    {
        public System.Guid Id { get; set; }

        public string Mlfb { get; set; } = string.Empty;

        public List<ControlPanelAccessoryModel> Accessories { get; set; } = new List<ControlPanelAccessoryModel>();
    }

    internal class ControlPanelAccessoryModel
    {
        public string Mlfb { get; set; } = string.Empty;

        public int Count { get; set; }
    }
}
