/*
 * Holds the inputs for a group drive validation as a read-only value: the selected motor series
 * ids, the motor count, whether group drive is enabled and the mounting. Clone builds a new series
 * array so the copy shares no array with the source. Equals compares the series element by element
 * rather than by reference, and GetHashCode hashes the series contents, so two inputs built from
 * separate arrays with the same numbers compare equal.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons.Enums;
using System;
using System.Linq;


namespace Shared.Axis.ApplicationServices.VS_ValidateGroupDrive
{
    public sealed class ValidateGroupDriveInput : ICloneable<ValidateGroupDriveInput>, IEquatable<ValidateGroupDriveInput>
    {
        public int[] SelectedMotorSeries { get; }
        public int NumberOfMotors { get; }
        public bool IsGroupDriveEnabled { get; }
        public PortfolioFcMounting PortfolioFcMounting { get; }


        public ValidateGroupDriveInput(int[] selectedMotorSeries, int numberOfMotors,
                                        bool isGroupDriveEnabled, PortfolioFcMounting portfolioFcMounting)
        {
            // The array reference is stored as given, so later changes to the caller's array show
            // through this instance.
            SelectedMotorSeries = selectedMotorSeries;
            NumberOfMotors = numberOfMotors;
            IsGroupDriveEnabled = isGroupDriveEnabled;
            PortfolioFcMounting = portfolioFcMounting;
        }


        public ValidateGroupDriveInput Clone()
        {
            // A null series stays null in the copy; otherwise ToArray yields a fresh array.
            int[]? newSelectedMotorSeries = SelectedMotorSeries?.CloneEnumerable(x => x).ToArray();

            return new ValidateGroupDriveInput(newSelectedMotorSeries, NumberOfMotors, IsGroupDriveEnabled, PortfolioFcMounting);
        }

        public bool Equals(ValidateGroupDriveInput? other)
        {
            // The series is compared by sequence, so for example {1, 2} equals {1, 2} but not {2,
            // 1}.
            return other is not null &&
                    SelectedMotorSeries.SequenceEqualSafe(other.SelectedMotorSeries) &&
                    NumberOfMotors == other.NumberOfMotors &&
                    IsGroupDriveEnabled == other.IsGroupDriveEnabled &&
                    PortfolioFcMounting == other.PortfolioFcMounting;
        }

        public override bool Equals(object? obj) => Equals(obj as ValidateGroupDriveInput);

        public override int GetHashCode() => HashCode.Combine(SelectedMotorSeries.GetEnumerableHashCode(), NumberOfMotors, IsGroupDriveEnabled, PortfolioFcMounting);
    }
}
