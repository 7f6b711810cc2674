/*
 * Groups seven byte significance levels for duration, end speed, start and end torque, start and
 * end acceleration, and mass inertia, each written by XmlSerializer as an attribute with the
 * property's own name. The constructor sets every level to 3.
 */
using System;
using System.Xml.Serialization;

namespace Desktop.Common.Infrastructure.ProjectMigration.V2025_08VersionObjects.LoadPersistenceObjects
{
    [Serializable]
    public class Significances
    {
        /// <summary>
        /// XmlAttribute makes each level an attribute instead of a child element, and fixes its XML
        /// name independent of the property name.
        /// </summary>
        [XmlAttribute("DurationSignificance")]
        public byte DurationSignificance { get; set; }

        [XmlAttribute("EndSpeedSignificance")]
        public byte EndSpeedSignificance { get; set; }

        [XmlAttribute("StartTorqueSignificance")]
        public byte StartTorqueSignificance { get; set; }

        [XmlAttribute("EndTorqueSignificance")]
        public byte EndTorqueSignificance { get; set; }

        [XmlAttribute("StartAccelerationSignificance")]
        public byte StartAccelerationSignificance { get; set; }

        [XmlAttribute("EndAccelerationSignificance")]
        public byte EndAccelerationSignificance { get; set; }

        [XmlAttribute("MassInertiaSignificance")]
        public byte MassInertiaSignificance { get; set; }

        /// <summary>
        /// XmlSerializer runs this constructor before it reads attributes, so any attribute absent
        /// from the input keeps the value 3.
        /// </summary>
        public Significances()
        {
            DurationSignificance = 3; //default value mid
            EndSpeedSignificance = 3;
            StartTorqueSignificance = 3;
            EndTorqueSignificance = 3;
            StartAccelerationSignificance = 3;
            EndAccelerationSignificance = 3;
            MassInertiaSignificance = 3;
        }
    }
}
