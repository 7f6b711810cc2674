/*
 * Maps a motor solution, and for geared motors a gearbox category, to the ordered sorting criteria
 * offered for it, each paired with its text id. The public methods only pick one of
 * SortingCriteriaListProvider's lists; BuildObservableCollection does the conversion into a new
 * ObservableCollection on each call, so a caller changing its collection leaves the provider lists
 * and other callers untouched.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Desktop.Motor.Infrastructure.Globalization;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.UI.Backend;

namespace Desktop.Motor.UI.Backend.Common
{
    public static class SortingCriteriaProvider
    {
        public static ObservableCollection<KeyValuePair<SortingCriteria, string>> GetSortingCriteria4NonGearedMotor(MotorSolution motorSolution)
        {
            // Arms are tried in order, so MainsMotorAtConverter and ConverterDutyMotor are settled
            // before IsTreatedAsServo is asked; any other solution not treated as servo gets the
            // not-supported list.
            IReadOnlyList<SortingCriteria> sortingCriteriaList = motorSolution switch
            {
                MotorSolution.MainsMotorAtConverter => SortingCriteriaListProvider.NonGearedMainsMotorAtConverterSortingCriteriaList,
                MotorSolution.ConverterDutyMotor => SortingCriteriaListProvider.NotSupportedSortingCriteriaList,
                _ when motorSolution.IsTreatedAsServo() => SortingCriteriaListProvider.NonGearedServoSortingCriteriaList,
                _ => SortingCriteriaListProvider.NotSupportedSortingCriteriaList
            };

            return BuildObservableCollection(sortingCriteriaList);
        }

        private static ObservableCollection<KeyValuePair<SortingCriteria, string>> BuildObservableCollection(
            IReadOnlyList<SortingCriteria> list)
        {
            var collection = new ObservableCollection<KeyValuePair<SortingCriteria, string>>();
            // The source list's order is kept, and an empty list yields an empty collection.
            foreach (var sortingCriteria in list)
            {
                collection.Add(new KeyValuePair<SortingCriteria, string>(sortingCriteria, sortingCriteria.GetTextId()));
            }

            return collection;
        }

        public static ObservableCollection<KeyValuePair<SortingCriteria, string>> GetSortingCriteria4GearedMotor(GearboxCategory? gearboxCategory, MotorSolution motorSolution)
        {
            // A null category, or any category other than Standard and Planetary, falls through to
            // the not-supported list.
            if (gearboxCategory.HasValue)
            {
                switch (gearboxCategory.Value)
                {
                    case GearboxCategory.Standard:
                        return GetSortingCriteriaListForSimogear(motorSolution);
                    case GearboxCategory.Planetary:
                        return GetSortingCriteriaListForPlanetary(motorSolution);
                }
            }

            return BuildObservableCollection(SortingCriteriaListProvider.NotSupportedSortingCriteriaList);
        }

        /// <summary>
        /// Drive systems and linear motors get one fixed list each, with no motor solution
        /// involved.
        /// </summary>
        public static ObservableCollection<KeyValuePair<SortingCriteria, string>> GetSortingCriteria4DriveSystem()
        {
            return BuildObservableCollection(SortingCriteriaListProvider.DriveSystemSortingCriteriaList);
        }

        private static ObservableCollection<KeyValuePair<SortingCriteria, string>> GetSortingCriteriaListForPlanetary(MotorSolution motorSolution)
        {
            // For planetary gearboxes only servo-treated solutions get criteria;
            // mains-motor-at-converter and converter-duty solutions both fall back to the
            // not-supported list.
            IReadOnlyList<SortingCriteria> sortingCriteriaList = motorSolution switch
            {
                MotorSolution.MainsMotorAtConverter => SortingCriteriaListProvider.NotSupportedSortingCriteriaList,
                MotorSolution.ConverterDutyMotor => SortingCriteriaListProvider.NotSupportedSortingCriteriaList,
                _ when motorSolution.IsTreatedAsServo() => SortingCriteriaListProvider.PlanetaryServoSortingCriteriaList,
                _ => SortingCriteriaListProvider.NotSupportedSortingCriteriaList
            };

            return BuildObservableCollection(sortingCriteriaList);
        }

        private static ObservableCollection<KeyValuePair<SortingCriteria, string>> GetSortingCriteriaListForSimogear(MotorSolution motorSolution)
        {
            // Standard gearboxes are the only geared case with separate lists for
            // mains-motor-at-converter and converter-duty solutions as well as servo-treated ones.
            IReadOnlyList<SortingCriteria> sortingCriteriaList = motorSolution switch
            {
                MotorSolution.MainsMotorAtConverter => SortingCriteriaListProvider.SimogearMainsMotorAtConverterSortingCriteriaList,
                MotorSolution.ConverterDutyMotor => SortingCriteriaListProvider.SimogearConverterDutyMotorSortingCriteriaList,
                _ when motorSolution.IsTreatedAsServo() => SortingCriteriaListProvider.SimogearServoSortingCriteriaList,
                _ => SortingCriteriaListProvider.NotSupportedSortingCriteriaList
            };

            return BuildObservableCollection(sortingCriteriaList);
        }

        public static ObservableCollection<KeyValuePair<SortingCriteria, string>> GetSortingCriteria4LinearMotor()
        {
            return BuildObservableCollection(SortingCriteriaListProvider.LinearMotorSortingCriteriaList);
        }
    }
}
