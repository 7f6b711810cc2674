/*
 * Converts the table editor's view model into load-cycle domain data and compares two section
 * lists. Transform fills a Load with two scalar settings, then builds segments and significances
 * from the same section list. Both builders skip a trailing invalid row the same way, so the two
 * lists stay index-aligned. AreEqual applies the same trailing-row allowance when counting
 * sections. ParseLocalizedAcceleration turns the acceleration text id stored on a section into the
 * enum value written to each segment.
 */
using System.Collections.Generic;
using Desktop.Load.UI.Frontend.LoadCycle.ViewModels;
using FrontendVm = Desktop.Load.UI.Frontend.LoadCycle.ViewModels;
using Shared.Common.DomainModel.Commons.Load;
using Shared.Load.DomainModel.LoadCycle.Constants;
using System;
using Shared.Load.DomainModel.LoadCycle.DomainObjects;

namespace Desktop.Load.UI.Frontend.LoadCycle
{
    public static class Helpers
    {
        public static LoadCycleData Transform(TableEditorViewModel LoadCycViewModel)
        {
            LoadCycleData data = new LoadCycleData();
            if (LoadCycViewModel == null)
            {
                // A null view model yields this default data object, with no Load assigned here.
                return data;
            }

            // A missing additional inertia becomes 0 and the friction flag becomes 1 or 0;
            // segments and significances are attached afterwards.
            data.Load = new Shared.Load.DomainModel.LoadCycle.DomainObjects.Load()
            {
                AdditionalInertiaMotorSide = LoadCycViewModel.AdditionalInertiaMotorSide ?? 0,
                FrictionInBreak = LoadCycViewModel.FrictionInBreak ? 1 : 0
            };
            data.Load.LoadSegments = SetSegments(LoadCycViewModel.LoadCycLoadData);
            data.Load.Significances = SetSiginificances(LoadCycViewModel.LoadCycLoadData);
            return data;
        }

        /// <summary>
        /// Copies the significance values of each section into a list whose order and length match
        /// what SetSegments produces for the same input.
        /// </summary>
        private static List<Significances> SetSiginificances(IList<SectionViewModel> sections)
        {
            List<Significances> significances = new List<Significances>(sections.Count);

            for (int i = 0; i < sections.Count; i++)
            {
                FrontendVm.SectionViewModel frontEndSection = sections[i];

                // Only the last row is dropped when invalid; invalid rows earlier in the list are
                // still copied, and an empty list gives an empty result.
                if (i == sections.Count - 1 && !frontEndSection.IsValid)
                {
                    break;
                }

                Significances section = new Significances()
                {
                    DurationSignificance = frontEndSection.DurationSignificance,
                    EndAccelerationSignificance = frontEndSection.EndAccelerationSignificance,
                    EndSpeedSignificance = frontEndSection.EndSpeedSignificance,
                    EndTorqueSignificance = frontEndSection.EndTorqueSignificance,
                    MassInertiaSignificance = frontEndSection.MassInertiaSignificance,
                    StartAccelerationSignificance = frontEndSection.StartAccelerationSignificance,
                    StartTorqueSignificance = frontEndSection.StartTorqueSignificance,
                };

                significances.Add(section);
            }

            return significances;
        }

        /// <summary>
        /// Builds one segment per section, turning each missing numeric value into NaN rather than
        /// failing.
        /// </summary>
        private static List<LoadSegment> SetSegments(IList<SectionViewModel> sections)
        {
            List<LoadSegment> segments = new List<LoadSegment>(sections.Count);
            for (int i = 0; i < sections.Count; i++)
            {
                FrontendVm.SectionViewModel frontEndSection = sections[i];

                if (i == sections.Count - 1 && !frontEndSection.IsValid)
                {
                    break;
                }

                // Speeds are divided by 60, so an entry of 3000 becomes 50. Brake is set only when
                // the holding brake is both checked and enabled, and AccelRun stores the parsed
                // enum as its integer value.
                var segment = new LoadSegment
                {
                    Duration = frontEndSection.Duration ?? double.NaN,
                    StartSpeed = frontEndSection.StartSpeed.HasValue ? frontEndSection.StartSpeed.Value / 60 : double.NaN,
                    EndSpeed = frontEndSection.EndSpeed.HasValue ? frontEndSection.EndSpeed.Value / 60 : double.NaN,
                    StartEffect = frontEndSection.StartTorque ?? double.NaN,
                    EndEffect = frontEndSection.EndTorque ?? double.NaN,
                    StartEffectStatic = frontEndSection.StartTorqueStatic ?? double.NaN,
                    EndEffectStatic = frontEndSection.EndTorqueStatic ?? double.NaN,
                    StartAcceleration = frontEndSection.StartAcceleration ?? double.NaN,
                    EndAcceleration = frontEndSection.EndAcceleration ?? double.NaN,
                    PauseType = frontEndSection.PauseType,
                    Brake = frontEndSection.HolderBreak && frontEndSection.HolderBreakEnabled,
                    MaxInertia = frontEndSection.MaxInertia ?? double.NaN,
                    AccelRun = (int)ParseLocalizedAcceleration(frontEndSection.AccelerateProgress)
                };

                segments.Add(segment);
            }
            return segments;
        }

        private static AccelerateProgressType ParseLocalizedAcceleration(string localized)
        {
            // Matches the exact text ids; any other string, null included, falls to unknown.
            switch (localized)
            {
                case "ID_LoadCycle_AccelerationType_Constant":
                    return AccelerateProgressType.constant;
                case "ID_LoadCycle_AccelerationType_Linear":
                    return AccelerateProgressType.linear;
                case "ID_LoadCycle_AccelerationType_Square":
                    return AccelerateProgressType.square;
                case "ID_LoadCycle_AccelerationType_Unknown":
                default:
                    return AccelerateProgressType.unknown;
            }
        }

        /// <summary>
        /// Reports whether the view model rows hold the same values as the adapter rows, checking
        /// both nulls, counts and then each row.
        /// </summary>
        public static bool AreEqual(
            IList<FrontendVm.SectionViewModel> dataInViewModel,
            IList<FrontendVm.SectionViewModel> dataInAdapter)
        {
            if (dataInViewModel == null && dataInAdapter == null)
            {
                return true;
            }
            if (dataInViewModel == null || dataInAdapter == null)
            {
                return false;
            }
            // Counts may differ by one trailing invalid view model row. For example, 4 rows with
            // the last one invalid against 3 adapter rows go on to the row checks, while 4 valid
            // rows against 3 return false.
            if (dataInViewModel.Count != dataInAdapter.Count)
            {
                int numbersOfSectionsInVM = dataInViewModel.Count;
                if (dataInViewModel.Count > 0 && !dataInViewModel[(dataInViewModel.Count) - 1].IsValid)
                {
                    numbersOfSectionsInVM -= 1;
                }
                if (numbersOfSectionsInVM != dataInAdapter.Count)
                {
                    return false;
                }
            }
            // The loop runs over the adapter count, which after the check above never exceeds the
            // view model count. Nullable values compare lifted, so two nulls are equal; PauseType,
            // MaxInertia and HolderBreakEnabled are not compared.
            for (int i = 0; i < dataInAdapter.Count; i++)
            {
                if (dataInViewModel[i].AccelerateProgress != dataInAdapter[i].AccelerateProgress ||
                    dataInViewModel[i].Duration != dataInAdapter[i].Duration ||
                    dataInViewModel[i].EndAcceleration != dataInAdapter[i].EndAcceleration ||
                    dataInViewModel[i].EndSpeed != dataInAdapter[i].EndSpeed ||
                    dataInViewModel[i].EndTorque != dataInAdapter[i].EndTorque ||
                    dataInViewModel[i].EndTorqueStatic != dataInAdapter[i].EndTorqueStatic ||
                    dataInViewModel[i].HolderBreak != dataInAdapter[i].HolderBreak ||
                    dataInViewModel[i].SectionNumber != dataInAdapter[i].SectionNumber ||
                    dataInViewModel[i].StartAcceleration != dataInAdapter[i].StartAcceleration ||
                    dataInViewModel[i].StartSpeed != dataInAdapter[i].StartSpeed ||
                    dataInViewModel[i].StartTorque != dataInAdapter[i].StartTorque ||
                    dataInViewModel[i].StartTorqueStatic != dataInAdapter[i].StartTorqueStatic)
                {
                    return false;
                }
            }
            return true;
        }
    }
}
