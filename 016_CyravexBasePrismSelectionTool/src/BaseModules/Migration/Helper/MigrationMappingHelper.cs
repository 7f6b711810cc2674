/*
 * Converts a combined migration id into its source and target family strings and asks the product
 * service for the target mapping of an article number. Afterwards it applies the alternatives the
 * user picked in the migration-alternatives option group to those mappings. Unknown ids throw a
 * MigrationException, and the two Eco ids have a target family but no source family.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Facts;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Model;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Helper
{
    internal static class MigrationMappingHelper
    {
        /// <summary>
        /// Both family lookups throw for ids they don't cover; for the Eco ids,
        /// GetSourceDeviceFamilyFromId throws before the product service is called.
        /// </summary>
        public static MigrationTargetInfo GetMigrationTargetMlfbOrError(IProductService productService, Ids sourceTargetDeviceFamily, string sourceMlfb)
        {
            return productService.GetDeviceMigrationMappingForMlfb(GetSourceDeviceFamilyFromId(sourceTargetDeviceFamily), GetTargetDeviceFamilyFromId(sourceTargetDeviceFamily), sourceMlfb);
        }

        /// <summary>
        /// Uses the fixed family pair "Profibus" to "Profinet" instead of an id.
        /// </summary>
        public static MigrationTargetInfo GetProfibusImMigrationTargetMlfbOrError(IProductService productService, string sourceMlfb)
        {
            return productService.GetDeviceMigrationMappingForMlfb("Profibus", "Profinet", sourceMlfb);
        }

        public static string GetSourceDeviceFamilyFromId(Ids sourceTargetDeviceFamily)
        {
            switch (sourceTargetDeviceFamily)
            {

                case Ids.S7300_MigrationTarget_S71500:
                    return "S7_300";

                case Ids.S7400_MigrationTarget_S71500:
                    return "S7_400";

                case Ids.ET200S_MigrationTarget_ET200SP:
                case Ids.ET200S_MigrationTarget_ET200MP:
                    return "ET200_S";

                case Ids.ET200M_MigrationTarget_ET200SP:
                case Ids.ET200M_MigrationTarget_ET200MP:
                    return "ET200_M";

                default:
                    throw new MigrationException($"Unsupported target family for {sourceTargetDeviceFamily}");
            }
        }

        public static string GetTargetDeviceFamilyFromId(Ids sourceTargetDeviceFamily)
        {
            switch (sourceTargetDeviceFamily)
            {
                case Ids.S7300_MigrationTarget_S71500:
                case Ids.S7400_MigrationTarget_S71500:
                    return "S7_1500";

                case Ids.ET200S_MigrationTarget_ET200SP:
                case Ids.ET200M_MigrationTarget_ET200SP:
                    return "ET200_SP";

                case Ids.ET200S_MigrationTarget_ET200MP:
                case Ids.ET200M_MigrationTarget_ET200MP:
                    return "ET200_MP";

                case Ids.ET200Eco_MigrationTarget_ET200EcoPn:
                    return "ET200_ECOPN";

                case Ids.ET200Eco_MigrationTarget_ET200Al:
                    return "ET200_AL";

                default:
                    throw new MigrationException($"Unsupported target family for {sourceTargetDeviceFamily}");
            }
        }

        /// <summary>
        /// Does nothing when the device has no migration-alternatives group. Each single-selection
        /// option pairs a source article with the alternative the user chose. If that article has a
        /// mapping, the key of the equal alternative is selected in it; articles without a mapping
        /// are skipped.
        /// </summary>
        public static void HandleMigrationAlternatives(Dictionary<string, MigrationTargetInfo> migrationMappings, OptionGroupsFact optionGroupsFact)
        {
            var migrationAlternativesOfDevice = optionGroupsFact.OptionGroups.FirstOrDefault(grp => grp.Id == Ids.MigrationAlternatives_Group);
            if (migrationAlternativesOfDevice == null)
            {
                return;
            }

            foreach (var singleSelectionOption in migrationAlternativesOfDevice.Identifiables.OfType<SingleSelectionListOption>())
            {
                var selectedOption = singleSelectionOption.SelectedOption;
                // First throws when the selected option or the option itself carries no object of
                // the expected type.
                var selectedAlternative = selectedOption.InvolvedObjects.OfType<MigrationAlternative>().First();
                var sourceArticle = singleSelectionOption.InvolvedObjects.OfType<Article>().First();
                MigrationTargetInfo mappingOfArticle = null;
                if (migrationMappings.TryGetValue(sourceArticle.Mlfb, out mappingOfArticle))
                {
                    // IsEqualTo decides the match. If nothing matches, FirstOrDefault returns the
                    // default pair, and its default key is passed to SelectAlternative.
                    var indexOfSelectedAlternative = mappingOfArticle.MigrationAlternatives.FirstOrDefault(a => a.Value.IsEqualTo(selectedAlternative));
                    mappingOfArticle.SelectAlternative(indexOfSelectedAlternative.Key);
                }
            }
        }
    }
}
