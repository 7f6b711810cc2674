using Shared.Common.Infrastructure.Commons.Persistence.DataModels;

namespace Shared.Load.Infrastructure.Interfaces.Persistence.DataModels
{
    /// <summary>
    /// Offline persisted editor units for an object. Because units are defined in a desired grid cell, this means that
    /// a unit of "1" in a cell is equivalent with "Page" settings; changing this unit <i>does not</i> change the page setting.
    /// It also does not override the "Transfer grid cell" unit. If we have a transfer grid cell, then the object
    /// is coupled with the global page setting, and can not be altered
    /// </summary>
    public sealed record PersistedObjectEditorUnits
    {
        /// <summary>
        /// Initializes the persisted object editor units properties with the 
        /// hard-coded default values. The persisted properties must not
        /// have any mappings, as they are always JSON deserialized based off <see langword="default"/>
        /// </summary>
        public PersistedObjectEditorUnits()
        {
            // These defaults matter when stored JSON is read: deserialization starts from this
            // constructor and only overwrites the units present in the data. A unit missing from
            // older stored data keeps the value set here, so changing a default changes how such
            // data is read.
            OwnInertiaUnitId = PersistedUnitId.MomentOfInertia_kgxSqrMeter;
            ParallelInertiaUnitId = PersistedUnitId.MomentOfInertia_kgxSqrMeter;
            SumInertiaUnitId = PersistedUnitId.MomentOfInertia_kgxSqrMeter;
            // The radius and the length, width and height units share a millimetre default, as do
            // the inertia units above with kilogram square metres. Each unit is stored separately,
            // so a later change to one never moves the others.
            RadiusUnitId = PersistedUnitId.Length_mm;
            AngleUnitId = PersistedUnitId.PlaneAngle_Degrees;
            DensityUnitId = PersistedUnitId.Density_kg_per_CubMeter;
            MassUnitId = PersistedUnitId.Mass_kg;
            OuterRadiusUnitId = PersistedUnitId.Length_mm;
            InnerRadiusUnitId = PersistedUnitId.Length_mm;
            LengthUnitId = PersistedUnitId.Length_mm;
            WidthUnitId = PersistedUnitId.Length_mm;
            HeightUnitId = PersistedUnitId.Length_mm;
            // This mass unit is kept apart from the general mass unit, so each can be chosen
            // independently.
            MassMissingUnitId = PersistedUnitId.Mass_kg;
        }

        /// <summary>Unit of <see cref="LoadObjectData.OwnInertiaMoment_Half"/></summary>
        public PersistedUnitId OwnInertiaUnitId { get; init; }

        /// <summary>Unit of <see cref="LoadObjectData.OwnInertiaMoment_Half"/></summary>
        public PersistedUnitId ParallelInertiaUnitId { get; init; }

        /// <summary>Unit of <see cref="LoadObjectData.SumInertiaMomentHalf"/></summary>
        public PersistedUnitId SumInertiaUnitId { get; init; }

        /// <summary>Unit of <see cref="LoadObjectData.Radius"/></summary>
        public PersistedUnitId RadiusUnitId { get; init; }

        /// <summary>Unit of <see cref="LoadObjectData.Angle"/></summary>
        public PersistedUnitId AngleUnitId { get; init; }

        /// <summary>Unit of <see cref="CalculatedCentrifugeCriteria.Density"/></summary>
        public PersistedUnitId DensityUnitId { get; init; }

        /// <summary>Unit of <see cref="LoadObjectData.Mass"/></summary>
        public PersistedUnitId MassUnitId { get; init; }

        /// <summary>Unit of <see cref="AdditionalCentrifugeParameters.OuterRadius"/></summary>
        public PersistedUnitId OuterRadiusUnitId { get; init; }

        /// <summary>Unit of <see cref="LoadObjectData.Radius"/> and <see cref="AdditionalCentrifugeParameters.InnerRadius"/></summary>
        public PersistedUnitId InnerRadiusUnitId { get; init; }

        /// <summary>Unit of <see cref="AdditionalCentrifugeParameters.Length"/></summary>
        public PersistedUnitId LengthUnitId { get; init; }

        /// <summary>Unit of <see cref="LoadObjectData.Width"/></summary>
        public PersistedUnitId WidthUnitId { get; init; }

        /// <summary>Unit of <see cref="LoadObjectData.Height"/></summary>
        public PersistedUnitId HeightUnitId { get; init; }

        /// <summary>Unit of <see cref="AdditionalCentrifugeParameters.MassMissing"/></summary>
        public PersistedUnitId MassMissingUnitId { get; init; }
    }
}
