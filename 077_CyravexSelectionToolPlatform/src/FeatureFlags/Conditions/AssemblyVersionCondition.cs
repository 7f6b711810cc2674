/*
 * Feature-flag condition that compares the running app's entry-assembly version with a stored
 * version using one of five comparison operators. The compare version and the operator are data
 * members and survive serialization. The app version is an unserialized cache, filled in the
 * constructor or, after the parameterless constructor, on the first Evaluate through the service
 * locator. Evaluate returns false when the stored version string cannot be parsed.
 */
using System;
using System.Runtime.Serialization;
using Cyravex.Base.Services;
using Cyravex.SelectionTool.Platform.FeatureFlags.Expressions;
using Cyravex.ServiceLocation;

namespace Cyravex.SelectionTool.Platform.FeatureFlags.Conditions
{
    [DataContract]
    public class AssemblyVersionCondition : ConditionBase
    {
        /// <summary>
        /// Cached entry-assembly version. It is null after the parameterless constructor or
        /// deserialization until Evaluate resolves it.
        /// </summary>
        private System.Version _appVersion;

        public AssemblyVersionCondition(System.Version compareVersion, CompareOperation compareOperation, IAppAssemblyService appAssemblyService)
        {
            CompareVersion = compareVersion.ToString();
            CompareOperation = compareOperation;
            // Version.Parse throws if the service returns a string that is not a version.
            _appVersion = System.Version.Parse(appAssemblyService.GetEntryAssemblyVersion());
        }

        public AssemblyVersionCondition()
        {
        }

        [DataMember]
        public CompareOperation CompareOperation { get; set; }

        [DataMember]
        public string CompareVersion { get; set; }

        /// <summary>
        /// Re-parsed on each access. It is null for a null or malformed string, which makes
        /// Evaluate return false.
        /// </summary>
        private System.Version CompareVersionAsVersion => System.Version.TryParse(CompareVersion, out System.Version version) ? version : null;

        public override bool Evaluate(IServiceLocator serviceLocator)
        {
            if (null == CompareVersionAsVersion)
            {
                return false;
            }
            if (_appVersion == null)
            {
                var appAssemblyService = serviceLocator.GetInstance<IAppAssemblyService>();
                _appVersion = System.Version.Parse(appAssemblyService.GetEntryAssemblyVersion());
            }
            // The app version is the left operand, so GreaterEquals with compare version 2.0 is
            // true for app 2.1 and false for app 1.9.
            switch (CompareOperation)
            { 
                case CompareOperation.Equals:
                    return _appVersion == CompareVersionAsVersion;
                case CompareOperation.GreaterEquals:
                    return _appVersion >= CompareVersionAsVersion;
                case CompareOperation.LessEquals:
                    return _appVersion <= CompareVersionAsVersion;
                case CompareOperation.Greater:
                    return _appVersion > CompareVersionAsVersion;
                case CompareOperation.Less:
                    return _appVersion < CompareVersionAsVersion;
                default:
                    throw new ArgumentOutOfRangeException(nameof(CompareOperation), $"{nameof(CompareOperation)} had an unknown value.");
            }
        }

        public override string ToString()
        {
            return $"(AssemblyVersion {CompareOperation} {CompareVersion})";
        }
    }
}
