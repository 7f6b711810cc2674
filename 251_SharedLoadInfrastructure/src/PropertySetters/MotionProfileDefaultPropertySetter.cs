/*
 * Writes the default motion profile properties for a new device node, shaped by the given
 * ModelType. SetDefaultProperties writes five parts in this order: a profile with one movement,
 * its table units, five unchecked additional options, empty electrical braking ramp data and
 * braking units. It then stamps the current version. The private builders create new objects on
 * every call, so no defaults are shared between nodes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Shared.Load.DomainModel.MotionProfile;
using Shared.Load.DomainModel.MotionProfile.ElectricalBrake;
using Shared.Load.Infrastructure.Interfaces.Persistence.DataModels.MotionProfile;
using Shared.Load.Infrastructure.Interfaces.Persistence.MotionProfile;
using Shared.Load.Infrastructure.Interfaces.PropertySetters;
using Shared.Load.Infrastructure.Interfaces.ProjectNavigation;
using Shared.Common.DomainModel.Commons;
using Shared.Common.Infrastructure.Commons.SizerVersionHelper;

namespace Shared.Load.Infrastructure.PropertySetters
{
    public class MotionProfileDefaultPropertySetter : IMotionProfileDefaultPropertySetter
    {
        private readonly IMotionProfilePersistence _motionProfilePersistence;
        private readonly IWriteVersionInfo _writeVersionInfo;

        public MotionProfileDefaultPropertySetter(
            IMotionProfilePersistence motionProfilePersistence,
            IWriteVersionInfo writeVersionInfo)
        {
            _motionProfilePersistence = motionProfilePersistence;
            _writeVersionInfo = writeVersionInfo;
        }

        public void SetDefaultProperties(string deviceId, ModelType modelType)
        {
            var sizerMotionProfile = new SizerMotionProfile(deviceId);
            _motionProfilePersistence.SetMotionProfile(sizerMotionProfile,
                GetDefaultMotionProfile(modelType).ToPersisted());
            _motionProfilePersistence.SetUnits(sizerMotionProfile,
                GetDefaultMotionProfileUnits(modelType).ToPersisted());
            // IList has no ConvertAll method, so the options are copied into a List first.
            _motionProfilePersistence.SetAdditionalOptions(sizerMotionProfile,
                GetDefaultAdditionalOptions().ToList().ConvertAll(x => x.ToPersisted()));
            _motionProfilePersistence.SetElectricalBrakingRampData(sizerMotionProfile,
                GetDefaultBrakingRequirementsData().ToPersisted());
            // This writes the braking units, while the ramp data above is built without a
            // ModelType.
            _motionProfilePersistence.SetMotionProfileBrakingEnvironmentsUnits(sizerMotionProfile,
                GetDefaultBrakingRequirementsUnits(modelType).ToPersisted());
            _writeVersionInfo.SetCurrentSizerVersion(sizerMotionProfile);
        }

        /// <summary>
        /// All five options start unchecked. Their ids are the strings stored with the profile.
        /// </summary>
        private static IList<AdditionalOption> GetDefaultAdditionalOptions()
        {
            return new List<AdditionalOption>
            {
                new() {Id = "AdditionalMass", Checked = false},
                new() {Id = "AdditionalInertia", Checked = false},
                new() {Id = "AdditionalForce", Checked = false},
                new() {Id = "AdditionalTorque", Checked = false},
                new() {Id = "AdditionalAngle", Checked = false}
            };
        }

        private static MotionProfileTableUnits GetDefaultMotionProfileUnits(ModelType modelType)
        {
            return new MotionProfileTableUnits(modelType);
        }

        private static ElectricalBrakingRampData GetDefaultBrakingRequirementsData()
        {
            return new ElectricalBrakingRampData();
        }

        private static MotionProfileBrakingRequirementsUnits GetDefaultBrakingRequirementsUnits(ModelType modelType)
        {
            return new MotionProfileBrakingRequirementsUnits(modelType);
        }

        /// <summary>
        /// The default profile holds a single movement constructed with 0.
        /// </summary>
        private static Shared.Load.DomainModel.MotionProfile.MotionProfile GetDefaultMotionProfile(ModelType modelType)
        {
            return new Shared.Load.DomainModel.MotionProfile.MotionProfile
            {
                Movements = new List<MotionProfileMovement>
                {
                    new(0)
                    {
                        // A new Guid is drawn on each call, so each node's first movement gets its
                        // own key.
                        Key = Guid.NewGuid()
                    }
                },
                ModelType = modelType
            };
        }
    }
}
