/*
 * Collects the fields of an ArrangementItem through chained With calls and creates the item in
 * Build. Each With method stores its argument and returns the same builder, so calls chain in any
 * order. The exception is the three type setters, which overwrite each other. Build copies the
 * current field values into a new ArrangementItem without changing the builder, so it can be
 * called again.
 */
using System;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.DCLink.DomainModel.Arrangement;
using Shared.DCLink.DomainModel.DcLink24V;
using Shared.DCLink.DomainModel.Enums;

namespace Shared.DCLink.DomainServices.Arrangement
{
    public sealed class ArrangementItemBuilder
    {
        private string _id;
        /// <summary>
        /// This field, _terminalAdapterPosition and _creationTime are null unless they are set.
        /// </summary>
        private string? _connectedId;
        private string _name;
        private ArrangementItemTypeInfo _typeInfo;
        private ProductDimensions _dimensions;
        private ArrangementItemElectricalData _electricalData;
        private bool _isSelectable;
        private bool _isMoveable;
        private CombiSlotType _combiSlotType;
        private ConnectableSide _connectableSide;
        private string _frameSize;
        private TerminalAdapterPosition? _terminalAdapterPosition;
        private string _brakingModuleOrderNumber;
        private DateTime? _creationTime;

        /// <summary>
        /// Strings start empty, the type info, dimensions and electrical data start as new default
        /// instances, and the connectable side starts as Irrelevant. Build with no With calls
        /// therefore gives no nulls in these fields. The two bools stay false, and the combi slot
        /// type keeps its enum default.
        /// </summary>
        public ArrangementItemBuilder()
        {
            _id = string.Empty;
            _name = string.Empty;
            _typeInfo = new ArrangementItemTypeInfo();
            _dimensions = new ProductDimensions();
            _electricalData = new ArrangementItemElectricalData();
            _connectableSide = ConnectableSide.Irrelevant;
            _brakingModuleOrderNumber = string.Empty;
            _frameSize = string.Empty;
        }

        /// <summary>
        /// The value is stored as given, with no checks.
        /// </summary>
        public ArrangementItemBuilder WithId(string id)
        {
            _id = id;
            return this;
        }

        public ArrangementItemBuilder WithConnectedId(string? connectedId)
        {
            _connectedId = connectedId;
            return this;
        }

        public ArrangementItemBuilder WithName(string name)
        {
            _name = name;
            return this;
        }

        public ArrangementItemBuilder WithTypeInfo(ArrangementItemTypeInfo typeInfo)
        {
            _typeInfo = typeInfo;
            return this;
        }

        /// <summary>
        /// Passing null clears a time that was set earlier.
        /// </summary>
        public ArrangementItemBuilder WithCreationTime(DateTime? creationTime)
        {
            _creationTime = creationTime;
            return this;
        }

        /// <summary>
        /// Replaces the whole type info with one holding only the main type. A subtype, series or
        /// construction set earlier through WithTypeInfo is lost, so the last type setter called
        /// wins.
        /// </summary>
        public ArrangementItemBuilder WithMainType(ArrangementItemType mainType)
        {
            return WithTypeInfo(new ArrangementItemTypeInfo { MainType = mainType });
        }

        /// <summary>
        /// Also replaces the whole type info. subType accepts any enum, but the image lookups only
        /// match it by its enum type, for example a MotorModuleType for a motor module.
        /// </summary>
        public ArrangementItemBuilder WithMainAndSubType(ArrangementItemType mainType, Enum subType)
        {
            return WithTypeInfo(new ArrangementItemTypeInfo { MainType = mainType, SubType = subType});
        }

        public ArrangementItemBuilder WithDimensions(ProductDimensions dimensions)
        {
            _dimensions = dimensions;
            return this;
        }

        public ArrangementItemBuilder WithElectricalData(ArrangementItemElectricalData electricalData)
        {
            _electricalData = electricalData;
            return this;
        }

        public ArrangementItemBuilder WithIsSelectable(bool isSelectable)
        {
            _isSelectable = isSelectable;
            return this;
        }

        public ArrangementItemBuilder WithIsMoveable(bool isMoveable)
        {
            _isMoveable = isMoveable;
            return this;
        }

        public ArrangementItemBuilder WithCombiSlotType(CombiSlotType combiSlotType)
        {
            _combiSlotType = combiSlotType;
            return this;
        }

        public ArrangementItemBuilder WithConnectableSide(ConnectableSide connectableSide)
        {
            _connectableSide = connectableSide;
            return this;
        }

        public ArrangementItemBuilder WithFrameSize(string frameSize)
        {
            _frameSize = frameSize;
            return this;
        }

        public ArrangementItemBuilder WithTerminalAdapterPosition(TerminalAdapterPosition? position)
        {
            _terminalAdapterPosition = position;
            return this;
        }

        public ArrangementItemBuilder WithBrakingModuleOrderNumber(string orderNumber)
        {
            _brakingModuleOrderNumber = orderNumber;
            return this;
        }

        /// <summary>
        /// Each call builds a new item from the field values at that moment. Later With calls only
        /// reassign fields, so they don't change items already built.
        /// </summary>
        public ArrangementItem Build()
        {
            return new ArrangementItem
            {
                Id = _id,
                ConnectedId = _connectedId,
                Name = _name,
                TypeInfo = _typeInfo,
                Dimensions = _dimensions,
                ElectricalData = _electricalData,
                IsSelectable = _isSelectable,
                IsMoveable = _isMoveable,
                CombiSlotType = _combiSlotType,
                ConnectableSide = _connectableSide,
                FrameSize = _frameSize,
                TerminalAdapterPosition = _terminalAdapterPosition,
                BrakingModuleOrderNumber = _brakingModuleOrderNumber,
                CreationTime = _creationTime
            };
        }
    }
}
