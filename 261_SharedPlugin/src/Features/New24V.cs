/*
 * Declares the sealed New24V toggle as a singleton Feature. Its Id and modes use the Guid string
 * constructor, which gives the same values that Guid.Parse would give for these strings.
 */
using System;
using Cyravex.Shared.FeatureFlag;

namespace Shared.Plugin.Features
{
    public sealed class New24V : Feature
    {
        #region Public Properties

        public static FeatureMode DefaultMode { get; } = Create(new Guid("B8B90393-9806-4F97-BC48-D763D87C7F47"));

        public static FeatureMode EnabledMode { get; } = Create(new Guid("EAC8F9EB-D0F0-4A22-84F9-33F982B78C8F"));

        public static New24V Instance { get; } = new();

        public override Guid Id => new Guid("5A6A7A7B-8009-4108-B356-EC90F7F5D973");

        #endregion Public Properties


        #region Private Constructors

        private New24V()
        {
        }

        #endregion Private Constructors
    }
}
