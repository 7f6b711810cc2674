/*
 * Groups fifteen separate series of CurvePoint2D values in one object, each held in its own
 * Collection. The class computes nothing; callers fill the series and read them back. The series
 * share no state, and nothing ties one series to another.
 */
using System.Collections.ObjectModel;
using Shared.Common.DomainModel.Commons.Curves.DataClasses;

namespace Shared.Load.DomainServices.MotionProfile.CurveObjects
{
    public class CurveDataCollections
    {
        /// <summary>
        /// Every property starts as an empty collection, so a new instance can be appended to at
        /// once, and reading a series before anything is added gives zero points rather than null.
        /// </summary>
        public CurveDataCollections()
        {
            SeparatorData = new Collection<CurvePoint2D>();
            SegmentSeparatorData = new Collection<CurvePoint2D>();
            SpeedDataAtMotionProfile = new Collection<CurvePoint2D>();
            LocationDataAtMotionProfile = new Collection<CurvePoint2D>();
            AccelerationDataAtMotionProfile = new Collection<CurvePoint2D>();
            JerkDataAtMotionProfile = new Collection<CurvePoint2D>();
            RotarySpeedDataOnMotorShaft = new Collection<CurvePoint2D>();
            TorqueDataOnMotorShaft = new Collection<CurvePoint2D>();
            ElectricalTorqueDataOnMotorShaft = new Collection<CurvePoint2D>();
            SpeedAtGear1Output = new Collection<CurvePoint2D>();
            TorqueAtGear1Output = new Collection<CurvePoint2D>();
            SpeedAtGear2Output = new Collection<CurvePoint2D>();
            TorqueAtGear2Output = new Collection<CurvePoint2D>();
            LinearFeederSpeedCurveAtMotionProfile = new Collection<CurvePoint2D>();
            LinearFeederForceCurveAtMotionProfile = new Collection<CurvePoint2D>();
        }

        /// <summary>
        /// The setters are public, so a caller can replace a whole series with another collection
        /// instance; code still holding the old reference keeps seeing the old points.
        /// </summary>
        public Collection<CurvePoint2D> SeparatorData { get; set; }
        public Collection<CurvePoint2D> SegmentSeparatorData { get; set; }
        public Collection<CurvePoint2D> SpeedDataAtMotionProfile { get; set; }
        public Collection<CurvePoint2D> LocationDataAtMotionProfile { get; set; }
        public Collection<CurvePoint2D> AccelerationDataAtMotionProfile { get; set; }
        public Collection<CurvePoint2D> JerkDataAtMotionProfile { get; set; }
        public Collection<CurvePoint2D> RotarySpeedDataOnMotorShaft { get; set; }
        public Collection<CurvePoint2D> TorqueDataOnMotorShaft { get; set; }
        public Collection<CurvePoint2D> ElectricalTorqueDataOnMotorShaft { get; set; }
        /// <summary>
        /// Nothing here checks that the series have matching lengths or shared x values, so any
        /// pairing between them must be kept by the code that fills them.
        /// </summary>
        public Collection<CurvePoint2D> SpeedAtGear1Output { get; set; }
        public Collection<CurvePoint2D> TorqueAtGear1Output { get; set; }
        public Collection<CurvePoint2D> SpeedAtGear2Output { get; set; }
        public Collection<CurvePoint2D> TorqueAtGear2Output { get; set; }
        public Collection<CurvePoint2D> LinearFeederSpeedCurveAtMotionProfile { get; set; }
        public Collection<CurvePoint2D> LinearFeederForceCurveAtMotionProfile { get; set; }
    }
}
