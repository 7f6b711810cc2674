// Missing from the first commit: the error of loading feature conditions or promo codes (FeatureConditionsStorage, FeaturesModesFromJson, PromoCodeStorage).
using System;

namespace Cyravex.SelectionTool.Platform.Services
{
    public class FeatureServiceException : Exception
    {
        public FeatureServiceException()
        {
        }

        public FeatureServiceException(string message) : base(message)
        {
        }

        public FeatureServiceException(string message, Exception inner) : base(message, inner)
        {
        }
    }
}
