/*
 * Builds a Moq mock of a configuration status whose result reports Ok with message "OK" and whose
 * consequence holds one additional-inertia entry of 5. The result, consequence and status mocks
 * each get value-style Equals, GetHashCode and Clone setups. The status composes the other two, so
 * its equality and hash derive from theirs.
 */
using System.Collections.Generic;
using System.Linq;

using Moq;
using Moq.Language.Flow;

using Siemens.Sizer.ConfigurationEngineInterface;

namespace Desktop.Common.Infrastructure.Testing
{
    public static class UTHelper
    {
        /// <summary>
        /// This method is used to setup test mock object for <see cref="IConfigurationStatus"/>.
        /// </summary>
        /// <returns>Mock of IConfigurationStatus.</returns>
        public static Mock<IConfigurationStatus> MockConfigurationStatus()
        {
            var configurationStatus = new Mock<IConfigurationStatus>();

            var resultStatus = new Mock<IResultStatus>();
            resultStatus.Setup(x => x.State).Returns(ResultState.Ok);
            resultStatus.Setup(x => x.Message).Returns("OK");
            // Compares the argument's Message and State with this mock's own values; a null
            // argument does not match this setup.
            resultStatus.Setup(x => x.Equals(It.IsNotNull<IResultStatus>())).Returns((IResultStatus x) =>
            {
                return x.Message.Equals(resultStatus.Object.Message) && x.State.Equals(resultStatus.Object.State);
            });
            // The lambda reads resultStatus.Object at call time, so equal Message and State give
            // equal hashes.
            resultStatus.Setup(x => x.GetHashCode()).Returns(() => resultStatus.Object.Message.GetHashCode() + resultStatus.Object.State.GetHashCode());
            // Clone returns the same instance, not a copy.
            resultStatus.Setup(x => x.Clone()).Returns(() => resultStatus.Object);

            Dictionary<string, object> dict = new Dictionary<string, object>
            {
                { ConfigurationConsequenceList.AdditionalInertia, 5 }
            };

            var consequences = new Mock<IConfigurationConsequence>();
            consequences.Setup(x => x.PrimaryConsequenceDictionary).Returns(dict);
            consequences.Setup(x => x.Equals(It.IsNotNull<IConfigurationConsequence>())).Returns((IConfigurationConsequence x) =>
            {
                // SequenceEqual compares entries in enumeration order, so a dictionary holding the
                // same single pair counts as equal.
                return x.PrimaryConsequenceDictionary.SequenceEqual(dict);
            });
            consequences.Setup(x => x.GetHashCode()).Returns(() =>
            {
                // Sums the hash of each key/value pair; with the one entry here, the result is
                // that pair's hash.
                int hashCode = 0;
                foreach (var item in consequences.Object.PrimaryConsequenceDictionary)
                {
                    hashCode += item.GetHashCode();
                }
                return hashCode;
            });
            consequences.Setup(x => x.Clone()).Returns(() => consequences.Object);

            configurationStatus.Setup(x => x.ResultStatus).Returns(resultStatus.Object);
            configurationStatus.Setup(x => x.ConfigurationConsequence).Returns(consequences.Object);
            configurationStatus.Setup(x => x.Equals(It.IsNotNull<IConfigurationStatus>())).Returns((IConfigurationStatus x) =>
            {
                // Delegates to the result and consequence Equals setups, so a match needs both
                // parts to match.
                return x.ResultStatus.Equals(configurationStatus.Object.ResultStatus) && x.ConfigurationConsequence.Equals(configurationStatus.Object.ConfigurationConsequence);
            });
            configurationStatus.Setup(x => x.GetHashCode()).Returns(() => configurationStatus.Object.ConfigurationConsequence.GetHashCode() + configurationStatus.Object.ResultStatus.GetHashCode());
            configurationStatus.Setup(x => x.Clone()).Returns(() => configurationStatus.Object);

            return configurationStatus;
        }
    }
}
