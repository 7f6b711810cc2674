// ConfigurationSelectedEventArgs: names the DC UPS configuration the user chose (result list or load-curve popup).
using System;
using Cyravex.Talnedor.Product.PsuConfigurator.DcUpsConfigurator.ViewModels.Results;

namespace Cyravex.Talnedor.Product.PsuConfigurator.DcUpsConfigurator.ViewModels;

internal class ConfigurationSelectedEventArgs : EventArgs
{
    /// <summary>
    /// The chosen configuration; the popup leaves it empty and the configuration that opened the popup fills it in.
    /// </summary>
    public DcUpsConfigurationViewModel ConfigurationViewModel { get; set; }
}
