/*
 * Chooses the migration step that carries a project into a given published version, and works out
 * which versions lie between a source and a target. GetNeededMigrationSteps walks an ordered
 * version list and returns the versions after the source up to the target. GetMigratorForVersion
 * turns one version into a new step object. The two methods share no state, so pairing each
 * returned version with its step is left to the caller. Only the CT step receives a service: the
 * name service taken from the container given to the constructor.
 */
using System;
using System.Collections.Generic;
using Cyravex.Plugin;
using SizerVersionHelper = Shared.Common.Infrastructure.Commons.SizerVersionHelper;

namespace Desktop.Common.Infrastructure.ProjectMigration
{
    public class MigrationManager
    {
        /// <summary>
        /// Read only in GetMigratorForVersion, where its NameService is handed to the UI-to-CT
        /// step; no other step takes anything from it.
        /// </summary>
        private readonly IBackendServiceContainer _serviceContainer;

        /// <summary>
        /// Stores the container as given. GetMigratorForVersion dereferences it only when the
        /// target is the CT tag, so a null container surfaces there as a NullReferenceException
        /// rather than here.
        /// </summary>
        public MigrationManager(IBackendServiceContainer serviceContainer)
        {
            _serviceContainer = serviceContainer;
        }

        /// <summary>
        /// Each branch's class name pairs a tag with the version it migrates from. Tags are tested
        /// one by one with System.Version equality, which compares the version components, so the
        /// first matching tag decides. A version equal to none of them falls through to the final
        /// return.
        /// </summary>
        public IMigrationStep GetMigratorForVersion(Version targetVersion)
        {
            // The UI tag yields null instead of a step, so callers must check for null before
            // calling DoMigration or DoFinalizeMigration on the result.
            if (targetVersion == SizerVersionHelper.PublishedSizerVersions.VersionTag4UI_Version)
            {
                return null;
            }
            // HF tags get their own step, named after the base version they follow; the HF 4.0,
            // HF2 4.0 and HF 2024_06 branches below follow the same pattern.
            if (targetVersion == SizerVersionHelper.PublishedSizerVersions.VersionTag4HFUI_Version)
            {
                return new MigratorFromUIVersion_ToHFUIVersion();
            }
            if (targetVersion == SizerVersionHelper.PublishedSizerVersions.VersionTag4CT_Version)
            {
                // This is the only branch that reads the container. The step is given
                // _serviceContainer.NameService at construction, so the container must be non-null
                // whenever the CT tag is requested.
                return new MigratorFromUIVersion_ToCTVersion(_serviceContainer.NameService);
            }
            if (targetVersion == SizerVersionHelper.PublishedSizerVersions.VersionTag4HFCT_Version)
            {
                return new MigratorFromCTVersion_ToHFCTVersion();
            }
            // By its class name, the 4.0 step starts from CT, not from HF CT, so the named chain
            // is not strictly linear through every tag.
            if (targetVersion == SizerVersionHelper.PublishedSizerVersions.VersionTag4Version4_0)
            {
                return new MigratorFromCTVersion_ToVersion4_0();
            }
            if (targetVersion == SizerVersionHelper.PublishedSizerVersions.VersionTag4HFVersion4_0)
            {
                return new MigratorFromVersion4_0_ToHFVersion4_0();
            }
            if (targetVersion == SizerVersionHelper.PublishedSizerVersions.VersionTag4HF2Version4_0)
            {
                return new MigratorFromHFVersion4_0_ToHF2Version4_0();
            }
            // Going by the class name, 4.05 starts from 4.0 rather than from either HF 4.0 tag.
            if (targetVersion == SizerVersionHelper.PublishedSizerVersions.VersionTag4Version4_05)
            {
                return new MigratorFromVersion4_0_ToVersion4_05();
            }
            if (targetVersion == SizerVersionHelper.PublishedSizerVersions.VersionTag4Version4_06)
            {
                return new MigratorFromVersion4_05_ToVersion4_06();
            }
            if (targetVersion == SizerVersionHelper.PublishedSizerVersions.VersionTag4Version2020_12)
            {
                return new MigratorFromVersion4_06_ToVersion2020_12();
            }
            if (targetVersion == SizerVersionHelper.PublishedSizerVersions.VersionTag4Version2021_02)
            {
                return new MigratorFromVersion2020_12_ToVersion2021_02();
            }
            if (targetVersion == SizerVersionHelper.PublishedSizerVersions.VersionTag4Version2021_04)
            {
                return new MigratorFromVersion2021_02_ToVersion2021_04();
            }
            if (targetVersion == SizerVersionHelper.PublishedSizerVersions.VersionTag4Version2021_05)
            {
                return new MigratorFromVersion2021_04_ToVersion2021_05();
            }
            if (targetVersion == SizerVersionHelper.PublishedSizerVersions.VersionTag4Version2021_06)
            {
                return new MigratorFromVersion2021_05_ToVersion2021_06();
            }
            if (targetVersion == SizerVersionHelper.PublishedSizerVersions.VersionTag4Version2021_07)
            {
                return new MigratorFromVersion2021_06_ToVersion2021_07();
            }
            if (targetVersion == SizerVersionHelper.PublishedSizerVersions.VersionTag4Version2021_08)
            {
                return new MigratorFromVersion2021_07_ToVersion2021_08();
            }
            if (targetVersion == SizerVersionHelper.PublishedSizerVersions.VersionTag4Version2021_09)
            {
                return new MigratorFromVersion2021_08_ToVersion2021_09();
            }
            if (targetVersion == SizerVersionHelper.PublishedSizerVersions.VersionTag4Version2021_10)
            {
                return new MigratorFromVersion2021_09_ToVersion2021_10();
            }
            if (targetVersion == SizerVersionHelper.PublishedSizerVersions.VersionTag4Version2021_11)
            {
                return new MigratorFromVersion2021_10_ToVersion2021_11();
            }
            if (targetVersion == SizerVersionHelper.PublishedSizerVersions.VersionTag4Version2021_12)
            {
                return new MigratorFromVersion2021_11_ToVersion2021_12();
            }
            if (targetVersion == SizerVersionHelper.PublishedSizerVersions.VersionTag4Version2022_02)
            {
                return new MigratorFromVersion2021_12_ToVersion2022_02();
            }
            // The 2022_03 tag yields null, like the UI tag. The 2022_04 step below is named as
            // starting from 2022_02, so no step is named for 2022_03.
            if (targetVersion == SizerVersionHelper.PublishedSizerVersions.VersionTag4Version2022_03)
            {
                return null;
            }
            if (targetVersion == SizerVersionHelper.PublishedSizerVersions.VersionTag4Version2022_04)
            {
                return new MigratorFromVersion2022_02_ToVersion2022_04();
            }
            if (targetVersion == SizerVersionHelper.PublishedSizerVersions.VersionTag4Version2022_05)
            {
                return new MigratorFromVersion2022_04_ToVersion2022_05();
            }
            if (targetVersion == SizerVersionHelper.PublishedSizerVersions.VersionTag4Version2022_06)
            {
                return new MigratorFromVersion2022_05_ToVersion2022_06();
            }
            if (targetVersion == SizerVersionHelper.PublishedSizerVersions.VersionTag4Version2022_07)
            {
                return new MigratorFromVersion2022_06_ToVersion2022_07();
            }
            if (targetVersion == SizerVersionHelper.PublishedSizerVersions.VersionTag4Version2022_08)
            {
                return new MigratorFromVersion2022_07_ToVersion2022_08();
            }
            if (targetVersion == SizerVersionHelper.PublishedSizerVersions.VersionTag4Version2022_09)
            {
                return new MigratorFromVersion2022_08_ToVersion2022_09();
            }
            if (targetVersion == SizerVersionHelper.PublishedSizerVersions.VersionTag4Version2022_10)
            {
                return new MigratorFromVersion2022_09_ToVersion2022_10();
            }
            if (targetVersion == SizerVersionHelper.PublishedSizerVersions.VersionTag4Version2022_11)
            {
                return new MigratorFromVersion2022_10_ToVersion2022_11();
            }
            if (targetVersion == SizerVersionHelper.PublishedSizerVersions.VersionTag4Version2022_12)
            {
                return new MigratorFromVersion2022_11_ToVersion2022_12();
            }
            if (targetVersion == SizerVersionHelper.PublishedSizerVersions.VersionTag4Version2023_02)
            {
                return new MigratorFromVersion2022_12_ToVersion2023_02();
            }
            if (targetVersion == SizerVersionHelper.PublishedSizerVersions.VersionTag4Version2023_03)
            {
                return new MigratorFromVersion2023_02_ToVersion2023_03();
            }
            if (targetVersion == SizerVersionHelper.PublishedSizerVersions.VersionTag4Version2023_04)
            {
                return new MigratorFromVersion2023_03_ToVersion2023_04();
            }
            if (targetVersion == SizerVersionHelper.PublishedSizerVersions.VersionTag4Version2023_05)
            {
                return new MigratorFromVersion2023_04_ToVersion2023_05();
            }
            if (targetVersion == SizerVersionHelper.PublishedSizerVersions.VersionTag4Version2023_06)
            {
                return new MigratorFromVersion2023_05_ToVersion2023_06();
            }
            if (targetVersion == SizerVersionHelper.PublishedSizerVersions.VersionTag4Version2023_07)
            {
                return new MigratorFromVersion2023_06_ToVersion2023_07();
            }
            if (targetVersion == SizerVersionHelper.PublishedSizerVersions.VersionTag4Version2023_08)
            {
                return new MigratorFromVersion2023_07_ToVersion2023_08();
            }
            if (targetVersion == SizerVersionHelper.PublishedSizerVersions.VersionTag4Version2023_09)
            {
                return new MigratorFromVersion2023_08_ToVersion2023_09();
            }
            if (targetVersion == SizerVersionHelper.PublishedSizerVersions.VersionTag4Version2023_10)
            {
                return new MigratorFromVersion2023_09_ToVersion2023_10();
            }
            if (targetVersion == SizerVersionHelper.PublishedSizerVersions.VersionTag4Version2023_11)
            {
                return new MigratorFromVersion2023_10_ToVersion2023_11();
            }
            if (targetVersion == SizerVersionHelper.PublishedSizerVersions.VersionTag4Version2023_12)
            {
                return new MigratorFromVersion2023_11_ToVersion2023_12();
            }
            if (targetVersion == SizerVersionHelper.PublishedSizerVersions.VersionTag4Version2024_02)
            {
                return new MigratorFromVersion2023_12_ToVersion2024_02();
            }
            if (targetVersion == SizerVersionHelper.PublishedSizerVersions.VersionTag4Version2024_03)
            {
                return new MigratorFromVersion2024_02_ToVersion2024_03();
            }
            if (targetVersion == SizerVersionHelper.PublishedSizerVersions.VersionTag4Version2024_04)
            {
                return new MigratorFromVersion2024_03_ToVersion2024_04();
            }
            if (targetVersion == SizerVersionHelper.PublishedSizerVersions.VersionTag4Version2024_05)
            {
                return new MigratorFromVersion2024_04_ToVersion2024_05();
            }
            if (targetVersion == SizerVersionHelper.PublishedSizerVersions.VersionTag4Version2024_06)
            {
                return new MigratorFromVersion2024_05_ToVersion2024_06();
            }
            // The HF 2024_06 step starts from 2024_06, and the 2024_07 step below also starts from
            // 2024_06, so two branches share one source version in their names.
            if (targetVersion == SizerVersionHelper.PublishedSizerVersions.VersionTag4HFVersion2024_06)
            {
                return new MigratorFromVersion2024_06_ToHFVersion2024_06();
            }
            if (targetVersion == SizerVersionHelper.PublishedSizerVersions.VersionTag4Version2024_07)
            {
                return new MigratorFromVersion2024_06_ToVersion2024_07();
            }
            if (targetVersion == SizerVersionHelper.PublishedSizerVersions.VersionTag4Version2024_08)
            {
                return new MigratorFromVersion2024_07_ToVersion2024_08();
            }
            if (targetVersion == SizerVersionHelper.PublishedSizerVersions.VersionTag4Version2024_09)
            {
                return new MigratorFromVersion2024_08_ToVersion2024_09();
            }
            if (targetVersion == SizerVersionHelper.PublishedSizerVersions.VersionTag4Version2024_10)
            {
                return new MigratorFromVersion2024_09_ToVersion2024_10();
            }
            if (targetVersion == SizerVersionHelper.PublishedSizerVersions.VersionTag4Version2024_11)
            {
                return new MigratorFromVersion2024_10_ToVersion2024_11();
            }
            if (targetVersion == SizerVersionHelper.PublishedSizerVersions.VersionTag4Version2024_12)
            {
                return new MigratorFromVersion2024_11_ToVersion2024_12();
            }
            if (targetVersion == SizerVersionHelper.PublishedSizerVersions.VersionTag4Version2025_02)
            {
                return new MigratorFromVersion2024_12_ToVersion2025_02();
            }
            if (targetVersion == SizerVersionHelper.PublishedSizerVersions.VersionTag4Version2025_03)
            {
                return new MigratorFromVersion2025_02_ToVersion2025_03();
            }
            if (targetVersion == SizerVersionHelper.PublishedSizerVersions.VersionTag4Version2025_04)
            {
                return new MigratorFromVersion2025_03_ToVersion2025_04();
            }
            if (targetVersion == SizerVersionHelper.PublishedSizerVersions.VersionTag4Version2025_05)
            {
                return new MigratorFromVersion2025_04_ToVersion2025_05();
            }
            if (targetVersion == SizerVersionHelper.PublishedSizerVersions.VersionTag4Version2025_06)
            {
                return new MigratorFromVersion2025_05_ToVersion2025_06();
            }
            if (targetVersion == SizerVersionHelper.PublishedSizerVersions.VersionTag4Version2025_07)
            {
                return new MigratorFromVersion2025_06_ToVersion2025_07();
            }
            if (targetVersion == SizerVersionHelper.PublishedSizerVersions.VersionTag4Version2025_08)
            {
                return new MigratorFromVersion2025_07_ToVersion2025_08();
            }
            if (targetVersion == SizerVersionHelper.PublishedSizerVersions.VersionTag4Version2025_09)
            {
                return new MigratorFromVersion2025_08_ToVersion2025_09();
            }
            if (targetVersion == SizerVersionHelper.PublishedSizerVersions.VersionTag4Version2025_10)
            {
                return new MigratorFromVersion2025_09_ToVersion2025_10();
            }
            // Reached for any targetVersion equal to none of the tags above, including versions
            // newer than 2025_10 or absent from the published list. Each such call returns the
            // 2025_10-to-2025_11 step, and a tag that has no branch above also lands here.
            return new MigratorFromVersion2025_10_ToVersion2025_11();
        }

        /// <summary>
        /// The result follows the order of versionList exactly; nothing here sorts or validates
        /// that order. For example, with versionList [A, B, C, D], source B and target D, the
        /// result is [C, D]. With a target T absent from the list, the result is [C, D, T].
        /// </summary>
        public IEnumerable<Version> GetNeededMigrationSteps(List<Version> versionList, Version sourceVersion, Version targetVersion)
        {
            // A null or empty list throws InvalidOperationException before any other check, even
            // when source equals target.
            if (versionList == null || 0 >= versionList.Count)
            {
                throw new InvalidOperationException("Migration step from a non official source version is not allowed.");
            }

            // This one list is what every path below returns, including the early exit for equal
            // versions.
            var list = new List<Version>();

            // Equal source and target give an empty list, tested with Version value equality. This
            // runs after the list check, so an empty list still throws.
            if (sourceVersion == targetVersion)
            {
                return list;
            }

            // sourcePassed is set once sourceVersion has been passed. targetReached is set once targetVersion has
            // been reached.
            bool sourcePassed = false;
            bool targetReached = false;
            // Items up to and including sourceVersion are skipped, each later item is appended,
            // and the loop stops right after appending targetVersion. If sourceVersion is not in
            // the list, nothing is ever appended. A later duplicate of sourceVersion is skipped
            // rather than appended, because the first branch matches it again.
            foreach (var item in versionList)
            {
                if (sourceVersion == item)
                {
                    sourcePassed = true;
                }
                else if (sourcePassed)
                {
                    list.Add(item);
                    if (targetVersion == item)
                    {
                        targetReached = true;
                        break;
                    }
                }
            }

            // A target missing from versionList is appended after everything collected, so a
            // target newer than all listed versions ends the path. A target that is listed but
            // never reached is not added: with [A, B, C, D], source C and target A, the loop
            // appends D and the result is [D]. With a source X that is not listed and target B,
            // the result is empty.
            if (!targetReached && !versionList.Contains(targetVersion))
            {
                list.Add(targetVersion);
            }

            return list;
        }
    }
}
