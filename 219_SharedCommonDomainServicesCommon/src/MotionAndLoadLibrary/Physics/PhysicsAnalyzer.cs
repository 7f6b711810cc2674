using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Math;
using System;

namespace Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Physics;

/// <summary>
/// Direction and standstill checks on profile boundary values.
/// </summary>
public static class PhysicsAnalyzer
{
    /// <summary>
    /// Diese Methode liest die relevanten Werte des Anfangs- und Endzustands eines Bewegungsprofils aus
    /// und bewertet, ob sie sich von einer Vorwärtsbewegung auf Rückwärtsbewegung oder umgekehrt ändern.
    /// true : Die Bewegungsrichtung hat sich vom Anfangs- zum Endzustand des Profils geändert.
    /// false: Die Bewegungsrichtung bleibt im gesamten Profil gleich.
    /// </summary>
    public static bool IsMovingDirectionChanged(double startSpeed, double endSpeed)
    {
        bool isSpeedStartV0     = MathExtensions.IsVeryCloseTo(startSpeed, 0);
        bool isSpeedEndV0       = MathExtensions.IsVeryCloseTo(endSpeed, 0);

        int directionStart      = System.Math.Sign(startSpeed);
        int directionEnd        = System.Math.Sign(endSpeed);

        //Profil startet und endet bei V0 => Keine Richtungsänderung
        if((isSpeedStartV0) && (isSpeedEndV0))
            return false;
        //Profilstart hat Bewegungsrichtung, während Profilende nicht, Vorzeichenwechsel deutet auf Richtungswechsel hin
        else if (!isSpeedStartV0 && directionStart != directionEnd)
            return true;
        else if(isSpeedEndV0)
            return true;
        return false;
    }

    /// <summary>
    /// überprüft anhand von Start- und Endposition,
    /// ob eine Antriebsbewegung erfolgt
    /// </summary>
    /// <param name="startDistance">Startposition start posistion</param>
    /// <param name="endDistance">Endposition end position</param>
    public static bool IsMoving(double startDistance, double endDistance)
    {
        // Compares magnitudes, so positions -5 and 5 count as not moving. The tolerance is 1e-10.
        var s0 = System.Math.Abs(startDistance);
        var s1 = System.Math.Abs(endDistance);
        return !(System.Math.Abs(s0 - s1) < 1e-10);
    }
}
