/*
 * Declares a network type for DC links with no network addressing and a fixed type id, so that
 * projects which modeled DC links as networks can still be loaded and migrated.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Cyravex.Plugin;

namespace Desktop.Common.Infrastructure.ProjectMigration.V2021_02VersionObjects
{
    [SuppressMessage("ReSharper", "ObsoleteDocumentationComments")]
    [Obsolete("DC links are not modeled as networks anymore. This class is necessary to be able to migrate old projects")]
    public class DCLinkNetworkType : PluginNetworkType
    {
        /// <summary>
        /// A constant identifier that NetworkTypeId returns for every instance.
        /// </summary>
        private static readonly Guid TypeId = Guid.Parse("6c3a6fdf-66f1-11e7-9598-0800200c9a66");

        [Obsolete("DC links are not modeled as networks anymore. This class is necessary to be able to migrate old projects")]
        public DCLinkNetworkType() : base(NetworkAddressType.None) { }

        public override Guid NetworkTypeId => TypeId;
    }
}
