/*
 * Exposes a device's placement in a network view as typed properties over a shared key-value
 * container. Each property reads and writes the key formed from the prefix and the property name,
 * so objects with different prefixes keep independent placements in one container. Reads go
 * through the container's GetKeyValueAs helpers, and writes store the nullable value directly, so
 * assigning null stores null under the key. Nothing is cached, so changes made to the container
 * elsewhere show on the next read.
 */
namespace Cyravex.Business.SelectionTool.Model.ValueObjects
{
    public class NetworkPlacement
    {
        /// <summary>
        /// The container is passed in and shared with other code. This class neither creates nor
        /// clears it.
        /// </summary>
        private readonly IKeyValueContainer<string, object> _container;
        /// <summary>
        /// Prepended to every key. For a prefix of "Net1", Height is stored under "Net1Height".
        /// </summary>
        private readonly string                             _prefix;

        public NetworkPlacement(IKeyValueContainer<string, object> container, string networkPropertiesPrefix)
        {
            _container = container;
            _prefix    = networkPropertiesPrefix;
        }

        public double? Height
        {
            get => _container.GetKeyValueAsDouble(HeightPropertyName);
            set => _container[HeightPropertyName] = value;
        }

        private string HeightPropertyName => _prefix + nameof(Height);

        /// <summary>
        /// The id of the level (row) that the device is placed on in the 24 V view; null when unassigned.
        /// </summary>
        public string LevelId
        {
            // Returns the stored object's text, so a non-string value still reads as a string.
            get => _container[LevelIdPropertyName]?.ToString();
            set => _container[LevelIdPropertyName] = value;
        }

        private string LevelIdPropertyName => _prefix + nameof(LevelId);

        /// <summary>
        /// The device's position within its level.
        /// </summary>
        public int? LevelPosition
        {
            get => _container.GetKeyValueAsInt(LevelPositionPropertyName);
            set => _container[LevelPositionPropertyName] = value;
        }

        private string LevelPositionPropertyName => _prefix + nameof(LevelPosition);

        /// <summary>
        /// An unset (null) Placement counts as not placed.
        /// </summary>
        public bool IsPlaced => Placement ?? false;

        public bool? Placement
        {
            get => _container.GetKeyValueAsBoolean(PlacementPropertyName);
            set => _container[PlacementPropertyName] = value;
        }

        private string PlacementPropertyName => _prefix + nameof(Placement);

        public bool? Visibility
        {
            get => _container.GetKeyValueAsBoolean(VisibilityPropertyName);
            set => _container[VisibilityPropertyName] = value;
        }

        private string VisibilityPropertyName => _prefix + nameof(Visibility);

        public double? Width
        {
            get => _container.GetKeyValueAsDouble(WidthPropertyName);
            set => _container[WidthPropertyName] = value;
        }

        private string WidthPropertyName => _prefix + nameof(Width);

        public double? X
        {
            get => _container.GetKeyValueAsDouble(XPropertyName);
            set => _container[XPropertyName] = value;
        }

        private string XPropertyName => _prefix + nameof(X);

        public double? Y
        {
            get => _container.GetKeyValueAsDouble(YPropertyName);
            set => _container[YPropertyName] = value;
        }

        private string YPropertyName => _prefix + nameof(Y);

        public int? Z
        {
            get => _container.GetKeyValueAsInt(ZPropertyName);
            set => _container[ZPropertyName] = value;
        }

        private string ZPropertyName => _prefix + nameof(Z);
    }
}
