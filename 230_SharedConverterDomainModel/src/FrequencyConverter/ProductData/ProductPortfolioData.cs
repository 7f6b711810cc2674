/*
 * Records what a frequency converter product offers: supported fieldbuses, installation,
 * motion-control technologies, regenerative braking, speed control modes, safety functions,
 * certificates and whether it is a reluctance system. The three list values are compared and
 * hashed by their contents, and the other values directly. Clone produces new lists through
 * CloneList and reuses the remaining values as they are.
 */
using System;
using System.Collections.Generic;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel;

namespace Shared.Converter.DomainModel.FrequencyConverter.ProductData
{
    public class ProductPortfolioData : ICloneable<ProductPortfolioData>
    {
        public IReadOnlyList<TechnologyFieldbus> Fieldbus { get; }

        public PortfolioInstallation Installation { get; }

        public IReadOnlyList<TechnologyMotionControl> MotionControl { get; }

        public TechnologyRegenerativeBrake? RegenerativeBrake { get; }

        public IReadOnlyList<ControlMode> SpeedControlMode { get; }

        public SafetyFunctions? SafetyFunctions { get; }

        public ProductCertificates? Certificates { get; }

        public bool IsReluctanceSystem { get; }

        /// <summary>
        /// The given lists are stored as references, so if a caller later changes the underlying
        /// collection, this instance sees the change.
        /// </summary>
        public ProductPortfolioData(IReadOnlyList<TechnologyFieldbus> fieldbus, PortfolioInstallation installation, IReadOnlyList<TechnologyMotionControl> motionControl, TechnologyRegenerativeBrake? regenerativeBrake, IReadOnlyList<ControlMode> speedControlMode, SafetyFunctions? safetyFunctions, ProductCertificates? certificates, bool isReluctanceSystem)
        {
            Fieldbus = fieldbus;
            Installation = installation;
            MotionControl = motionControl;
            RegenerativeBrake = regenerativeBrake;
            SpeedControlMode = speedControlMode;
            SafetyFunctions = safetyFunctions;
            Certificates = certificates;
            IsReluctanceSystem = isReluctanceSystem;
        }

        public override bool Equals(object? obj)
        {
            // The type test also rejects null, so no separate null check is needed.
            if (obj is not ProductPortfolioData x)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // The three lists go through SequenceEqualSafe, while the nullable values use ==, so
            // two nulls count as equal. The flag is compared last.
            return Fieldbus.SequenceEqualSafe(x.Fieldbus) &&
                                Installation.Equals(x.Installation) &&
                                MotionControl.SequenceEqualSafe(x.MotionControl) &&
                                RegenerativeBrake == x.RegenerativeBrake &&
                                SpeedControlMode.SequenceEqualSafe(x.SpeedControlMode) &&
                                SafetyFunctions == x.SafetyFunctions &&
                                Certificates == x.Certificates &&
                                IsReluctanceSystem.Equals(x.IsReluctanceSystem);
        }

        /// <summary>
        /// The lists are hashed element by element and in order, matching how Equals compares
        /// their contents.
        /// </summary>
        public override int GetHashCode()
        {
            HashCode hash = new();

            hash.Add(Fieldbus.GetEnumerableHashCode());
            hash.Add(Installation);
            hash.Add(MotionControl.GetEnumerableHashCode());
            hash.Add(RegenerativeBrake);
            hash.Add(SpeedControlMode.GetEnumerableHashCode());
            hash.Add(SafetyFunctions);
            hash.Add(Certificates);
            hash.Add(IsReluctanceSystem);

            return hash.ToHashCode();
        }

        /// <summary>
        /// Only the lists get new instances, via CloneList; Installation, the nullable values and
        /// the flag are passed on unchanged.
        /// </summary>
        public ProductPortfolioData Clone()
        {
            return new ProductPortfolioData(
                this.Fieldbus.CloneList(),
                this.Installation,
                this.MotionControl.CloneList(),
                this.RegenerativeBrake,
                this.SpeedControlMode.CloneList(),
                this.SafetyFunctions,
                this.Certificates,
                this.IsReluctanceSystem);

        }
    }
}
