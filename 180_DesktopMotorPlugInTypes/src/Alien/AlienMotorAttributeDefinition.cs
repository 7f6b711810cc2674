/*
 * Describes one numeric alien motor attribute: its id, the name of its graph property, the unit
 * group and unit its value is given in, the permitted minimum and maximum, and an optional
 * default. Every value is fixed by one of two constructors and can only be read afterwards.
 */
using Shared.Motor.Infrastructure.Adapter.Interfaces.Alien;
using Siemens.Sizer.UnitHandling.Ids;
using Siemens.Sizer.UnitHandling.Interfaces;
using Siemens.Sizer.UnitHandling;

namespace Desktop.Motor.PlugIn.Types.Alien {
    public class AlienMotorAttributeDefinition {

        public AlienMotorAttributeId Id { get; }
        public string GraphPropertyName { get; }
        public UnitGroupId UnitGroupId { get; }
        public UnitId UnitId { get; }
        public double MinValue { get; }
        public double MaxValue { get; }
        public double? DefaultValue { get; }

        public AlienMotorAttributeDefinition(AlienMotorAttributeId id, string graphPropertyName, UnitGroupId unitGroupId, UnitId unitId,
                                             double minValue, double maxValue, double? defaultValue) {
            this.Id = id;
            this.GraphPropertyName = graphPropertyName;
            this.UnitGroupId = unitGroupId;
            this.UnitId = unitId;
            this.MinValue = minValue;
            this.MaxValue = maxValue;
            this.DefaultValue = defaultValue;
        }

        /// <summary>
        /// This constructor does not take a unit. It asks a unit group info object from
        /// UnitGroupInfoFactory for the group's default UI unit, so the stored UnitId is whatever
        /// that lookup returns.
        /// </summary>
        public AlienMotorAttributeDefinition(AlienMotorAttributeId id, string graphPropertyName, UnitGroupId unitGroupId,
                                             double minValue, double maxValue, double? defaultValue) {
            var unitGroupInfo = UnitGroupInfoFactory.MakeUnitGroupInfo();

            this.Id = id;
            this.GraphPropertyName = graphPropertyName;
            this.UnitGroupId = unitGroupId;
            this.UnitId = unitGroupInfo.GetDefaultUnit4Ui(unitGroupId);
            this.MinValue = minValue;
            this.MaxValue = maxValue;
            this.DefaultValue = defaultValue;
        }
    }
}
