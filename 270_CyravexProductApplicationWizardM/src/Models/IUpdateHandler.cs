namespace Cyravex.Product.ApplicationWizard.Modules.Configurator.Models;

/// <summary>
/// Implemented by models that are told when their data has changed.
/// </summary>
internal interface IUpdateHandler
{
    // ReSharper disable once UnusedMemberInSuper.Global
    void Updated();
}
