namespace Cyravex.Talnedor.Product.SafetyEvaluation.Business.Configurator.EvaluateSafetyIntegrityLevel;

/// <summary>
/// Damage severity ordered from worst to least; the first member also covers death and loss of an
/// eye.
/// </summary>
public enum SeverityOfDamage
{
    /// <summary>
    /// Death, loss of an eye or arm
    /// </summary>
    LossOfArm,
    
    /// <summary>
    /// Permanent; loss of fingers
    /// </summary>
    LossOfFinger,
    
    /// <summary>
    /// Reversible; medical attention
    /// </summary>
    MedicalAttention,

    /// <summary>
    /// Reversible; first aid
    /// </summary>
    FirstAid,
}
