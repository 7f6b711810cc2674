namespace Shared.CE.DomainServices;

using System;
using Shared.CE.DomainServices.Interfaces;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel;
using Shared.CE.DomainModel;

/// <summary>
/// Encapsulates extended properties for an axis, including converter-related information.
/// </summary>
public sealed class ExtendedAxisPropertyContainer : AxisPropertyContainer, ICloneable<ExtendedAxisPropertyContainer>, IEquatable<ExtendedAxisPropertyContainer>
{
    /// <summary>
    /// Gets or sets the control mode.
    /// </summary>
    public ControlMode ControlMode { get; set; }

    /// <summary>
    /// Gets or sets the safety category.
    /// </summary>
    public SafetyCategory SafetyCategory { get; set; }

    /// <summary>
    /// Gets or sets the ID of the axis connected to this axis.
    /// </summary>
    public string ConnectedAxisId { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether the axis has a double motor module.
    /// </summary>
    public bool IsDoubleMotorModule { get; set; }

    /// <summary>
    /// Gets or sets the standard supply system.
    /// </summary>
    public StandardSupplySystem StandardSupplySystem { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether the axis has an option CUA module.
    /// </summary>
    public bool HasCua { get; set; }

    /// <summary>
    /// Gets or sets the axis drive type.
    /// </summary>
    public AxisDriveType AxisDriveType { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether the axis is outside the scope of the control unit.
    /// </summary>
    public bool IsOutOfControlUnitScope { get; set; }

    /// <summary>
    /// Gets or sets the ID of the line module assigned to this axis.
    /// </summary>
    public string AssignedLineModuleId { get; set; }

    /// <summary>
    /// Gets or sets the combi-slot type.
    /// </summary>
    public CombiSlotType? CombiSlotType { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether the axis is an expansion to another axis.
    /// </summary>
    public bool IsExpansion { get; set; }

    /// <summary>
    /// Gets or sets the order number of the combi motor module assigned to this axis.
    /// </summary>
    public string CombiMotorModuleOrderNumber { get; set; }

    /// <summary>
    /// Gets or sets the selected pulse frequency.
    /// </summary>
    public int? SelectedPulseFrequency { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether the axis is part of a gantry setup.
    /// </summary>
    public bool IsGantry { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether the axis is part of a main-sub setup.
    /// </summary>
    public bool IsMainSub { get; set; }

    /// <summary>
    /// Gets or sets the axis type.
    /// </summary>
    public AxisType? AxisType { get; set; }

    /// <summary>
    /// Gets or sets the data of the CU related to converter.
    /// </summary>
    public IConverterDataForControlUnit ConverterData { private get; set; }

    /// <summary>
    /// Gets the TypeOfConstruction of the selected converter.
    /// </summary>
    public TypeOfConstruction TypeOfConstruction => this.ConverterData?.GetTypeOfConstruction() ?? default;

    /// <summary>
    /// Gets the Frame size of the selected converter.
    /// </summary>
    public string FrameSize => this.ConverterData?.GetFrameSizeOfSelectedConverter();

    /// <summary>
    /// Gets or sets the order number of the  motor module assigned to this axis.
    /// </summary>
    public string MotorModuleOrderNumber { get; set; }

    /// <inheritdoc/>
    public ExtendedAxisPropertyContainer Clone()
    {
        // ConverterData has a private getter, so only code inside this class can copy it, and the
        // clone is the only way it carries over to a new instance.
        return new ExtendedAxisPropertyContainer
        {
            ItemId = this.ItemId?.Clone() as string,
            Performance = this.Performance,
            FunctionModules = this.FunctionModules?.Clone(),
            ControlMode = this.ControlMode,
            SafetyCategory = this.SafetyCategory,
            ConnectedAxisId = this.ConnectedAxisId?.Clone() as string,
            IsDoubleMotorModule = this.IsDoubleMotorModule,
            StandardSupplySystem = this.StandardSupplySystem,
            HasCua = this.HasCua,
            AxisDriveType = this.AxisDriveType,
            IsOutOfControlUnitScope = this.IsOutOfControlUnitScope,
            AssignedLineModuleId = this.AssignedLineModuleId,
            CombiSlotType = this.CombiSlotType,
            IsExpansion = this.IsExpansion,
            CombiMotorModuleOrderNumber = this.CombiMotorModuleOrderNumber?.Clone() as string,
            SelectedPulseFrequency = this.SelectedPulseFrequency,
            IsGantry = this.IsGantry,
            IsMainSub = this.IsMainSub,
            AxisType = this.AxisType,
            ConverterData = this.ConverterData?.Clone(),
            MotorModuleOrderNumber = this.MotorModuleOrderNumber,
        };
    }

    /// <inheritdoc/>
    public override bool Equals(object obj)
    {
        // Reference check first; a null or different type falls through to the typed overload,
        // which returns false for null.
        if (obj == this)
        {
            return true;
        }

        return this.Equals(obj as ExtendedAxisPropertyContainer);
    }

    /// <inheritdoc/>
    public bool Equals(ExtendedAxisPropertyContainer other)
    {
        // TypeOfConstruction and FrameSize are derived from ConverterData, so two axes with
        // different converter objects still compare equal when these two derived values match;
        // ConverterData itself is not compared.
        return other is not null && base.Equals(other)
            && this.ControlMode == other.ControlMode
            && this.SafetyCategory == other.SafetyCategory
            && this.ConnectedAxisId == other.ConnectedAxisId
            && this.IsDoubleMotorModule == other.IsDoubleMotorModule
            && this.TypeOfConstruction == other.TypeOfConstruction
            && this.StandardSupplySystem == other.StandardSupplySystem
            && this.FrameSize == other.FrameSize
            && this.HasCua == other.HasCua
            && this.AxisDriveType == other.AxisDriveType
            && this.IsOutOfControlUnitScope == other.IsOutOfControlUnitScope
            && this.AssignedLineModuleId == other.AssignedLineModuleId
            && this.CombiSlotType == other.CombiSlotType
            && this.IsExpansion == other.IsExpansion
            && this.CombiMotorModuleOrderNumber == other.CombiMotorModuleOrderNumber
            && this.SelectedPulseFrequency == other.SelectedPulseFrequency
            && this.IsGantry == other.IsGantry
            && this.IsMainSub == other.IsMainSub
            && this.AxisType == other.AxisType
            && this.MotorModuleOrderNumber == other.MotorModuleOrderNumber;
    }

    /// <inheritdoc/>
    public override int GetHashCode()
    {
        var hash = new HashCode();
        // The base hash covers the inherited properties that base.Equals compares, keeping Equals
        // and GetHashCode in step.
        hash.Add(base.GetHashCode());
        hash.Add(this.ControlMode);
        hash.Add(this.SafetyCategory);
        hash.Add(this.ConnectedAxisId);
        hash.Add(this.IsDoubleMotorModule);
        // Hashes the derived converter values, not ConverterData itself, to match Equals;
        // replacing ConverterData after the object is placed in a hashed collection can change the
        // hash.
        hash.Add(this.TypeOfConstruction);
        hash.Add(this.StandardSupplySystem);
        hash.Add(this.FrameSize);
        hash.Add(this.HasCua);
        hash.Add(this.AxisDriveType);
        hash.Add(this.IsOutOfControlUnitScope);
        hash.Add(this.AssignedLineModuleId);
        hash.Add(this.CombiSlotType);
        hash.Add(this.IsExpansion);
        hash.Add(this.CombiMotorModuleOrderNumber);
        hash.Add(this.SelectedPulseFrequency);
        hash.Add(this.IsGantry);
        hash.Add(this.IsMainSub);
        hash.Add(this.AxisType);
        hash.Add(this.MotorModuleOrderNumber);
        return hash.ToHashCode();
    }
}
