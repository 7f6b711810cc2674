/*
 * Declares a validator that checks a whole set of mlfb strings, or one mlfb against the other
 * components, plus a factory that creates validators.
 */
using System.Collections.Generic;

namespace Cyravex.Talnedor.Product.Sidoor.Core.ConfigurationValidation
{
    public interface ISidoorValidator
    {
        bool IsValidConfiguration(IEnumerable<string> configurationMlfbs);
        bool IsCompatible(string mlfb, IEnumerable<string> otherComponentMlfbs);
    }

    public interface ISidoorValidatorFactory
    {
        ISidoorValidator CreateValidator();
    }
}
