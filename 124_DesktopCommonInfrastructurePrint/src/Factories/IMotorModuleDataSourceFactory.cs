using Cyravex.Plugin;

namespace Desktop.Common.Infrastructure.PrintingModule.Interfaces.Factories
{
    /// <summary>
    /// Factory to retrieve motor module specific data that is used during printing.
    /// </summary>
    public interface IMotorModuleDataSourceFactory
    {
        /// <summary>
        /// Takes both the module device and its parent axis id; the flag turns on logging of
        /// article texts.
        /// </summary>
        IMotorModuleDataSource GetMotorModuleDataSource(IReadOnlyAccessor device, string parentAxisId, bool isArticleTextLoggingEnabled);
    }
}
