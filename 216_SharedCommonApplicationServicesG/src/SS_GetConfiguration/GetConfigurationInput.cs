/*
 * Describes a configuration request as a config-input builder plus a use case, which defaults to
 * Other when the caller gives none. Clone duplicates the builder through its own Clone. Equality
 * and hashing combine the builder's own Equals and hash with the use case.
 */
using Shared.Common.ApplicationServices.General.ConfigurationCommons.Enums;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using System.Collections.Generic;
using Shared.Common.DomainServices.Commons.UpdateArticle;

namespace Shared.Common.ApplicationServices.General.SS_GetConfiguration
{
    public class GetConfigurationInput : EqualityComparerBase<GetConfigurationInput>, ICloneable<GetConfigurationInput>
    {
        public IConfigInputBuilder ConfigInputBuilder { get; }
        public ConfigurationUseCase UseCase { get; }

        public GetConfigurationInput(IConfigInputBuilder configInputBuilder, ConfigurationUseCase useCase = ConfigurationUseCase.Other)
        {
            ConfigInputBuilder = configInputBuilder;
            UseCase = useCase;
        }

        public GetConfigurationInput Clone()
        {
            // A null builder stays null in the copy; the use case enum value is copied as is.
            return new GetConfigurationInput(ConfigInputBuilder?.Clone(), UseCase);
        }

        public override bool Equals(object obj)
        {
            if (!(obj is GetConfigurationInput compareAsGetConfigurationInput)) return false;

            if (!EqualityComparer<IConfigInputBuilder>.Default.Equals(ConfigInputBuilder, compareAsGetConfigurationInput.ConfigInputBuilder))
                return false;

            if (UseCase != compareAsGetConfigurationInput.UseCase) return false;

            return true;
        }

        public override int GetHashCode()
        {
            // The hash adds the builder's hash, or 0 when the builder is null, to the use case's
            // hash.
            int result = 0;

            if (ConfigInputBuilder != null)
            {
                result += ConfigInputBuilder.GetHashCode();
            }
            result += UseCase.GetHashCode();

            return result;
        }
    }
}
