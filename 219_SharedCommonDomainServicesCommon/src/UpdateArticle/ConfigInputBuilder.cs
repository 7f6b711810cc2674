/*
 * Builds a ConfigInput by calling a behaviour object through fixed steps: check parameters, read
 * the database, check product availability, append graph and then database values, apply
 * controller values, then build. Equality, hash code and cloning all depend on that behaviour
 * alone.
 */
using System.Collections.Generic;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.UpdateArticle;

namespace Shared.Common.DomainServices.Commons.UpdateArticle;

public class ConfigInputBuilder : EqualityComparerBase<ConfigInputBuilder>, IConfigInputBuilder, ICloneable<IConfigInputBuilder>
{
    public IConfigInputBuilderBehaviour BuilderBehaviour { get; }

    public ConfigInputBuilder(IConfigInputBuilderBehaviour builderBehaviour)
    {
        BuilderBehaviour = builderBehaviour;
    }

    public ConfigInput CreateConfigInput()
    {
        // Either check returns null instead of a result, so callers must handle null; the database
        // is read only after the parameter check passes.
        if (!BuilderBehaviour.CheckInputParameters())
            return null;

        BuilderBehaviour.ReadFromDatabase();

        if (!BuilderBehaviour.IsProductAvailable())
            return null;

        BuilderBehaviour.AppendContextWithGraphValues();
        BuilderBehaviour.AppendContextWithDatabaseValues();
        BuilderBehaviour.UpdateContextWithControllerValues();

        return BuilderBehaviour.BuildConfigInput();
    }

    public ConfigInput CreateConfigInputForProduct(IProductDataID productDataId)
    {
        // Sets the product id on the behaviour first, then runs the same pipeline as
        // CreateConfigInput.
        BuilderBehaviour.SetProductDataId(productDataId);
        return CreateConfigInput();
    }

    public string GetPrimaryOrderNumber()
    {
        return BuilderBehaviour.GetPrimaryOrderNumber();
    }

    public IConfigInputBuilder Clone()
    {
        return new ConfigInputBuilder(BuilderBehaviour?.Clone());
    }

    public override bool Equals(object obj)
    {
        if (ReferenceEquals(this, obj)) return true;

        if (obj is not ConfigInputBuilder x) return false;
        if (!EqualityComparer<IConfigInputBuilderBehaviour>.Default.Equals(BuilderBehaviour, x.BuilderBehaviour))
            return false;

        return true;
    }

    public override int GetHashCode()
    {
        // A null behaviour hashes to 17, which matches Equals treating two null behaviours as
        // equal.
        var hashCode = 17;
        if (BuilderBehaviour != null) hashCode += BuilderBehaviour.GetHashCode();
        return hashCode;
    }
}
