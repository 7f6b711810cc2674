/*
 * Declares the DC UPS application-modules feature flag as a singleton: the private constructor
 * leaves Instance as the only object, and Id plus the default and enabled modes are fixed Guids
 * built once through the base Create.
 */
using System;
using Cyravex.Shared.FeatureFlag;

namespace Cyravex.SelectionTool.Platform.Product.ApplicationModulesFilter.Features
{
    internal class DcUpsApplicationModulesFeature : Feature
    {
        private DcUpsApplicationModulesFeature() { }

        public override Guid Id { get; } = Guid.Parse("0DC371F3-5C8C-4DB4-B50C-5AE63319794D");
        public static DcUpsApplicationModulesFeature Instance { get; } = new DcUpsApplicationModulesFeature();
        public static FeatureMode DefaultMode { get; } = Create(new Guid("0FEF078A-1E8B-4B4C-84F5-DE43ABF1BF3B"));
        public static FeatureMode EnabledMode { get; } = Create(new Guid("A5C3E270-D916-48AF-89A4-6A45AFC0E7BF"));
    }
}
