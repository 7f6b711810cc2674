/*
 * Lets a single JsonSerializerOptions entry route each feature-flag type to its matching
 * converter. CanConvert and CreateConverter test the same six type families in the same order with
 * IsAssignableFrom. Because of that, derived types and subclasses of the lists are claimed too.
 * The first match wins, and that decides the converter for any type that fits more than one
 * family.
 */
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Cyravex.SelectionTool.Platform.FeatureFlags.Serialization;

using Expressions;

public class FeatureSerializationConverterFactory : JsonConverterFactory
{
    public override bool CanConvert(Type typeToConvert)
    {
        if (typeof(IEvaluateable).IsAssignableFrom(typeToConvert))
        {
            return true;
        }

        if (typeof(FeatureModeConditions).IsAssignableFrom(typeToConvert))
        {
            return true;
        }
        if (typeof(FeatureConditions).IsAssignableFrom(typeToConvert))
        {
            return true;
        }

        if (typeof(List<IEvaluateable>).IsAssignableFrom(typeToConvert))
        {
            return true;
        }

        if (typeof(List<FeatureModeConditions>).IsAssignableFrom(typeToConvert))
        {
            return true;
        }

        if (typeof(List<FeatureConditions>).IsAssignableFrom(typeToConvert))
        {
            return true;
        }

        return false;
    }

    public override JsonConverter CreateConverter(Type typeToConvert, JsonSerializerOptions options)
    {
        if (typeof(IEvaluateable).IsAssignableFrom(typeToConvert))
        {
            return new IEvaluateableConverter();
        }
        if (typeof(FeatureModeConditions).IsAssignableFrom(typeToConvert))
        {
            return new FeatureModeConditionsConverter();
        }

        if (typeof(FeatureConditions).IsAssignableFrom(typeToConvert))
        {
            return new FeatureConditionsConverter();
        }

        if (typeof(List<IEvaluateable>).IsAssignableFrom(typeToConvert))
        {
            // A plain expression list is read as a bare JSON array, while the two list types below
            // use the $values object wrapper.
            return new ListOfIEvaluatebleConverter();
        }

        if (typeof(List<FeatureModeConditions>).IsAssignableFrom(typeToConvert))
        {
            return new ListOfFeatureModeConditionsConverter();
        }

        if (typeof(List<FeatureConditions>).IsAssignableFrom(typeToConvert))
        {
            return new ListOfFeatureConditionsConverter();
        }

        // Reached only for types that CanConvert rejected, so the serializer does not ask for
        // them.
        return null;
    }
}
