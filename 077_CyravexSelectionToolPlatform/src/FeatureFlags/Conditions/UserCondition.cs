/*
 * Condition that is true when the logged-in user's name, after SHA-512 hashing, equals one of the
 * stored entries. The stored entries are therefore hashes, not plain names.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.ServiceLocation;
using Cyravex.Security.Cryptography;

namespace Cyravex.SelectionTool.Platform.FeatureFlags.Conditions
{
    [DataContract(Name = "UserCondition")]
    public sealed class UserCondition : ConditionBase
    {
        public UserCondition(IEnumerable<string> usernames)
        {
            Usernames = usernames ?? throw new System.ArgumentNullException(nameof(usernames));
        }

        public UserCondition()
        {
        }

        [DataMember(Name = nameof(Usernames))]
        public IEnumerable<string> Usernames { get; set; } = new List<string>();

        /// <inheritdoc cref="ConditionBase.Evaluate" />
        public override bool Evaluate(IServiceLocator serviceLocator)
        {
            ICommercialService commercialService = serviceLocator.GetInstance<ICommercialService>();

            string user = commercialService.GetUsername();
            // No user name means false, before any hashing is done.
            if (string.IsNullOrWhiteSpace(user))
            {
                return false;
            }

            // hash this, as user names are only stored hashed
            user = Sha512.Encode(user);

            // Compared ignoring case, so stored hashes may differ in letter case from Encode's
            // output. An empty list gives false.
            return Usernames.Any(x => x.Equals(user, System.StringComparison.OrdinalIgnoreCase));
        }

        public override string ToString()
        {
            return $"(User is one of [{string.Join(", ", Usernames)}])";
        }
    }
}
