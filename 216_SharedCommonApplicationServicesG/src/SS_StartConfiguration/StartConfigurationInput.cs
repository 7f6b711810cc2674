/*
 * Wraps the configuration-request input for starting a configuration, adding a clone that returns
 * this derived type.
 */
using Shared.Common.ApplicationServices.General.ConfigurationCommons.Enums;
using Shared.Common.ApplicationServices.General.SS_GetConfiguration;
using Shared.Common.DomainModel;
using Shared.Common.DomainServices.Commons.UpdateArticle;

namespace Shared.Common.ApplicationServices.General.SS_StartConfiguration
{
    /// <summary>
    /// Contains input data for starting configurations.
    /// </summary>
    public class StartConfigurationInput : GetConfigurationInput, ICloneable<StartConfigurationInput>
    {
        public StartConfigurationInput(IConfigInputBuilder configInputBuilder, ConfigurationUseCase useCase = ConfigurationUseCase.Other)
            : base(configInputBuilder, useCase) { }

        /// <summary>
        /// Hides rather than overrides the base Clone, so only calls made through this type get a
        /// StartConfigurationInput back.
        /// </summary>
        public new StartConfigurationInput Clone()
        {
            var baseClone = base.Clone();

            // Rebuilds from the base clone's builder and use case, so the copy carries just those
            // two values.
            return new StartConfigurationInput(baseClone.ConfigInputBuilder, baseClone.UseCase);
        }
    }
}
