using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation.Fields;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation.Values;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model;
using System.Collections.Generic;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation;

/// <summary>
/// Provides functions for calculating safety values.
/// </summary>
public interface ICalculationKernel
{
    /// <summary>
    /// Calculate B10D from B10 and RDF.
    /// </summary>
    /// <param name="b10">B10 in operations</param>
    /// <param name="rdf">Ratio of dangerous failures in percent</param>
    /// <returns>B10D</returns>
    Result<B10D> B10D(double b10, Percent rdf);

    /// <summary>
    /// DCavg from DC.
    /// Implements DIN EN ISO 13849-1 Formel K.1
    /// </summary>
    /// <param name="dc">DC of the channel</param>
    /// <returns>DCavg</returns>
    Result<DcAvg> DcAvgFromDc(Percent dc);

    /// <summary>
    /// DCavg from DC channel 1 and channel 2.
    /// Implements DIN EN ISO 13849-1 Formel K.2-8
    /// </summary>
    /// <param name="dcs">List of DC values</param>
    /// <returns>Resulted DCavg</returns>
    Result<DcAvg> DcAvgFromDcs(Percent[] dcs, double[] mttfds);

    /// <summary>
    /// DC from lambda values.
    /// Implements DIN EN ISO 13849-1 Formel K.1
    /// </summary>
    /// <param name="lambdaDs">Lambda D of a channel</param>
    /// <param name="lambdaDds">Lambda DD of a channel</param>
    /// <returns>DC</returns>
    Result<double> DcFromLambda(double[] lambdaDs, double[] lambdaDds);

    /// <summary>
    /// DC from DC channel 1 and channel 2.
    /// Implements DIN EN ISO 13849-1 Formel K.2-5
    /// </summary>
    /// <param name="dcs">List of DC values</param>
    /// <returns>Resulted DC</returns>
    Result<Percent> DcFromDcsIec(Percent[] dcs);

    /// <summary>
    /// DC from DC channel 1 and channel 2.
    /// Implements DIN EN ISO 13849-1 Formel K.2-8 and K.3-7
    /// </summary>
    /// <param name="dcs">List of DC values</param>
    /// <returns>Resulted DC</returns>
    Result<Percent> DcFromDcsIso(Percent[] dcs, double[] mttfds);

    /// <summary>
    /// Calculate lambda D from lambda and DC.
    /// Implements DIN EN ISO 13849-1 Formel K.1
    /// </summary>
    /// <param name="lambdaD"></param>
    /// <param name="dc">DC of the channel</param>
    /// <returns>LambdaD</returns>
    Result<double> LambdaDD(double lambdaD, Percent dc);

    /// <summary>
    /// Calculate Lambda D from B10D and t2.
    /// Implements DIN EN IEC 62061 Formel D.2
    /// </summary>
    /// <param name="b10d">Mean number of operations until 10% of the sample has failed dangerously, in 1/h</param>
    /// <param name="t2">Test interval, in 1/h</param>
    /// <returns>LambdaD (in 1/h)</returns>
    Result<double> LambdaDFromB10D(B10D b10d, double t2);

    /// <summary>
    /// Calculate Lambda D from LambdaD of subsystem(s).
    /// Implements DIN EN IEC 62061 Formel D.5
    /// </summary>
    /// <param name="lambdaDs">LambdaD of subsystem(s)</param>
    /// <returns>LambdaD (in 1/h)</returns>
    Result<double> LambdaDFromLambdaDs(double[] lambdaDs);

    /// <summary>
    /// Calculates Lambda D from B10.
    /// Implements DIN EN IEC 62061 Formel D.3
    /// </summary>
    /// <param name="b10">Mean number of operations until 10% of the initial sample fails dangerously</param>
    /// <param name="rdf">Ratio of dangerous failures</param>
    /// <param name="t2">Test interval</param>
    /// <returns>LambdaD (in 1/h)</returns>
    Result<double> LambdaDFromB10(double b10, Percent rdf, double t2);

    /// <summary>
    /// Calculate Lambda D from MTBF and RDF.
    /// Implements DIN EN IEC 62061 Formel D.3
    /// </summary>
    /// <param name="mtbf">Mean Time Between Failures</param>
    /// <param name="rdf">Ratio of Dangerous failures in percent</param>
    /// <returns>LambdaD (in 1/h)</returns>
    Result<double> LambdaDFromMtbf(double mtbf, Percent rdf);

    /// <summary>
    /// Calculate Lambda D from MTTF and RDF.
    /// Implements DIN EN IEC 62061 Formel D.7
    /// </summary>
    /// <param name="mttf">Mean Time To Failure</param>
    /// <param name="rdf">Ratio of Dangerous failures in percent</param>
    /// <returns>LambdaD (in 1/h)</returns>
    Result<double> LambdaDFromMttf(double mttf, Percent rdf);

    /// <summary>
    /// Calculate Lambda D from MTTFd.
    /// </summary>
    /// <param name="mttfd">Mean Time To Failure, could be dangerous</param>
    /// <returns>LambdaD (in 1/h)</returns>
    Result<double> LambdaDFromMttfd(double mttfd);

    /// <summary>
    /// Calculate MTTFd from B10D and NOp.
    /// Implements DIN EN ISO 13849-1 Formel K.4
    /// </summary>
    /// <param name="b10d">mean number of operations until 10 % of the sample has failed dangerously</param>
    /// <param name="nop">average number of yearly operations</param>
    /// <returns>MTTFd (in years)</returns>
    Result<double> MttfdFromB10D(B10D b10d, Frequency nop);

    /// <summary>
    /// Calculate MTTFd from LambdaD.
    /// Implements DIN EN IEC 62061 Formel D.5
    /// </summary>
    /// <param name="lambdaD">LambdaD</param>
    /// <returns>MTTFd (in years)</returns>
    Result<double> MttfdFromLambdaD(double lambdaD);

    /// <summary>
    /// Calculate MTTFd from MTTF.
    /// Implements DIN EN IEC 62061 Formel D.5
    /// </summary>
    /// <param name="mttf">MTTF</param>
    /// <param name="rdf">ratio of dangerous falures</param>
    /// <returns>MTTFd (in years)</returns>
    Result<double> MttfdFromMttf(double mttf, Percent rdf);

    /// <summary>
    /// Calculate MTTFd from PFHd.
    /// </summary>
    /// <param name="pfhd">Probability of dangerous failures per hour</param>
    /// <returns>MTTFd (in years)</returns>
    Result<double> MttfdFromPfhd(Pfhd pfhd);

    /// <summary>
    /// Calculate MTTFd for a channel.
    /// Implements DIN EN ISO 13849-1 Formel K.7
    /// </summary>
    /// <param name="mttfds">List of MTTFd of a single component</param>
    /// <returns>MTTFd (in years)</returns>
    Result<double> MttfdForChannel(double[] mttfds);

    /// <summary>
    /// Calculate MTTFd for a group of channels.
    /// Implements DIN EN ISO 13849-1 Formel K.8
    /// </summary>
    /// <param name="mttfds">List of MTTFd from all channels</param>
    /// <returns>MTTFd (in years)</returns>
    Result<double> MttfdForChannelGroup(double[] mttfds);

    /// <summary>
    /// Calculate MTTF from MTBF.
    /// Implements DIN EN ISO 13849-1 Formel K.1
    /// </summary>
    /// <param name="mtbf">MTBF</param>
    /// <returns>MTTF (in years)</returns>
    Result<double> MttfFromMtbf(double mtbf);

    /// <summary>
    /// Calculate number of operations for the service life.
    /// Symbol: S_avg
    /// Implements DIN EN IEC 62061 Formel D.1
    /// </summary>
    /// <param name="b10d">B10D</param>
    /// <param name="t2">T2</param>
    /// <returns>WearRelatedServiceLife (in years)</returns>
    Result<double> WearRelatedServiceLifeFromB10d(B10D b10d, Frequency t2);

    /// <summary>
    /// Calculates the PFHd for an architecture category with a reliability function.
    /// Symbol: PFHd_cat
    /// </summary>
    /// <param name="b10d">B10D value</param>
    /// <param name="t2">Test interval in hours</param>
    /// <param name="architecture">Architecture category</param>
    /// <param name="dc">Diagnostic coverage in percent</param>
    /// <param name="t1">Maximum service life in years for one channel</param>
    /// <param name="beta">CCF factor</param>
    /// <returns>PFHd value</returns>
    Result<Pfhd> PfhdFromB10DIec(B10D b10d, double t2, ArchitectureIec architecture, Percent dc, double t1, Percent beta);

    /// <summary>
    /// Calculates the PFHd for an architecture category with a MTTFd.
    /// Symbol: PFHd_cat
    /// </summary>
    /// <param name="b10d">B10D</param>
    /// <param name="architecture">The architecture of the system</param>
    /// <param name="dc">Diagnostic coverage in percent</param>
    /// <param name="nop">Number of operations per year</param>
    /// <param name="ccfPoints">CCF points</param>
    /// <param name="subsystem">Subsystem type</param>
    /// <param name="testingChannelMttfd">Testing channel MTTFd</param>
    /// <returns>PFHd value</returns>
    Result<Pfhd> PfhdFromB10DIso(B10D b10d, ArchitectureIso architecture, Percent dc, Frequency nop, CcfPoints ccfPoints, SubsystemType subsystem, TestingChannelMttfd testingChannelMttfd);

    /// <summary>
    /// Calculates the PFHd for an architecture category based on a normal LevelOfTrustDoc.
    /// Symbol: PFHd_cat
    /// </summary>
    /// <param name="b10">B10 in operations</param>
    /// <param name="rdf">Ratio of dangerous failures in percent</param>
    /// <param name="t2">Test interval in hours</param>
    /// <param name="architecture">Architecture category</param>
    /// <param name="dc">Diagnostic coverage in percent</param>
    /// <param name="t1">Maximum service life in years for one channel</param>
    /// <param name="beta">CCF factor (typically 10%)</param>
    /// <returns>PFHd value</returns>
    Result<Pfhd> PfhdFromB10Iec(double b10, Percent rdf, double t2, ArchitectureIec architecture, Percent dc, double t1, Percent beta);

    /// <summary>
    /// Calculates the PFHd for an architecture category based on a normal LevelOfTrustDoc.
    /// Symbol: PFHd_cat
    /// </summary>
    /// <param name="b10">B10 in operations</param>
    /// <param name="rdf">Ratio of dangerous failures in percent</param>
    /// <param name="architecture">The architecture of the system</param>
    /// <param name="dc">Diagnostic coverage in percent</param>
    /// <param name="nop">Number of operations per year</param>
    /// <param name="ccfPoints">CCF points</param>
    /// <param name="subsystem">Subsystem type</param>
    /// <param name="testingChannelMttfd">Testing channel MTTFd</param>
    /// <returns>PFHd value</returns>
    Result<Pfhd> PfhdFromB10Iso(double b10, Percent rdf, ArchitectureIso architecture, Percent dc, Frequency nop, CcfPoints ccfPoints, SubsystemType subsystem, TestingChannelMttfd testingChannelMttfd);

    /// <summary>
    /// Calculates PFH_d for a single channel structure.
    /// Implements DIN EN IEC 62061 Formel D.1
    /// </summary>
    /// <param name="lambdaD">LambdaD in 1/h</param>
    /// <param name="architecture">Architecture category</param>
    /// <param name="dc">DC in percent</param>
    /// <param name="t1">T1 in years</param>
    /// <param name="t2">T2 in hours</param>
    /// <param name="beta">Beta in percent</param>
    /// <returns>PFHd for single channel in 1/h</returns>
    Result<Pfhd> PfhdFromLambdaDIec(double lambdaD, ArchitectureIec architecture, Percent dc, double t1, double t2, Percent beta);

    /// <summary>
    /// Calculates PFH_d for the channel group which all use the same DC values.
    /// Implements DIN EN IEC 62061 Formel D.1
    /// </summary>
    /// <param name="lambdaDs">Lambda D values in 1/h from all channels</param>
    /// <param name="architecture">Architecture category</param>
    /// <param name="dcs">DC values in percent from all channels</param>
    /// <param name="t1">T1 in years</param>
    /// <param name="t2">T2 in hours</param>
    /// <param name="beta">Beta in percent</param>
    /// <returns>PFHd for single channel in 1/h</returns>
    Result<Pfhd> PfhdFromLambdaDIec(double[] lambdaDs, ArchitectureIec architecture, Percent[] dcs, double t1, double t2, Percent beta);

    /// <summary>
    /// Calculates the PFHd in case only a few parameters are set.
    /// Implements EN ISO 13849-1 Formel K.15.
    /// </summary>
    /// <param name="lambdaD">The rate of dangerous failures per hour  of the sub-system in 1/h  (typically 10-6 1/h ≤ λD ≤ 10-5 1/h).</param>
    /// <param name="architecture">Architecture category</param>
    /// <param name="dc">DC in percent</param>
    /// <param name="ccfPoints">CCF points</param>
    /// <param name="subsystem">Subsystem type</param>
    /// <param name="testingChannelMttfd">Testing channel MTTFd</param>
    /// <returns>PFHd value</returns>
    Result<Pfhd> PfhdFromLambdaDIso(double lambdaD, ArchitectureIso architecture, Percent dc, CcfPoints ccfPoints, SubsystemType subsystem, TestingChannelMttfd testingChannelMttfd);

    /// <summary>
    /// Calculates the PFHd for an architecture category based on a mean time between failures LevelOfTrustDoc.
    /// </summary>
    /// <param name="mtbf">Mean time between failures</param>
    /// <param name="rdf">Ratio of dangerous failures in percent</param>
    /// <param name="architecture">Architecture category</param>
    /// <param name="dc">Diagnostic coverage in percent</param>
    /// <param name="t1">Maximum service life in years for one channel</param>
    /// <param name="t2">Test interval in hours</param>
    /// <param name="beta">CCF factor</param>
    /// <returns>PFHD value</returns>
    Result<Pfhd> PfhdFromMtbfIec(double mtbf, Percent rdf, ArchitectureIec architecture, Percent dc, double t1, double t2, Percent beta);

    /// <summary>
    /// Calculates the PFHd for an architecture category based on a mean time between failures LevelOfTrustDoc.
    /// </summary>
    /// <param name="mtbf">Mean time between failures</param>
    /// <param name="rdf">Ratio of dangerous failures in percent</param>
    /// <param name="architecture">The architecture of the system</param>
    /// <param name="dc">Diagnostic coverage in percent</param>
    /// <param name="ccfPoints">CCF points</param>
    /// <param name="subsystem">Subsystem type</param>
    /// <param name="testingChannelMttfd">Testing channel MTTFd</param>
    /// <returns>PFHD value</returns>
    Result<Pfhd> PfhdFromMtbfIso(double mtbf, Percent rdf, ArchitectureIso architecture, Percent dc, CcfPoints ccfPoints, SubsystemType subsystem, TestingChannelMttfd testingChannelMttfd);

    /// <summary>
    /// Calculates PFH_d for a single channel structure.
    /// Implements DIN EN IEC 62061 Formel D.5 and D.6 (as 3:1 is not handled specially).
    /// </summary>
    /// <param name="mttfd">MTTFd in years</param>
    /// <param name="architecture">Architecture category</param>
    /// <param name="dc">DC in percent</param>
    /// <param name="t1">T1 in years</param>
    /// <param name="t2">T2 in hours</param>
    /// <param name="beta">Beta in percent</param>
    /// <returns>PFHd for single channel in 1/h</returns>
    Result<Pfhd> PfhdFromMttfdIec(double mttfd, ArchitectureIec architecture, Percent dc, double t1, double t2, Percent beta);

    /// <summary>
    /// Calculates the PFHd in case only a few parameters are set.
    /// In case of category 2 and 3 (1:1), the minimum of the two MTTFd is used, only single MTTFd as in case of none redundancy are longer supported.
    /// Implements EN ISO 13849-1 Formel K.17 or K.19.
    /// </summary>
    /// <param name="category">Architecture category</param>
    /// <param name="mttfd">Mean possibility to fail dangerously of single channel in years</param>
    /// <param name="dc">DC in percent</param>
    /// <param name="ccfPoints">CCF points</param>
    /// <param name="subsystem">Subsystem type</param>
    /// <param name="testingChannelMttfd">Testing channel MTTFd</param>
    /// <returns>PFHd value</returns>
    public Result<Pfhd> PfhdFromMttfdIso(ArchitectureIso category, Percent dc, double mttfd, CcfPoints ccfPoints, SubsystemType subsystem, TestingChannelMttfd testingChannelMttfd);

    /// <summary>
    /// Calculates the PFHd in case only a few parameters are set.
    /// In case of a 2-channel system mode, the minimum of the two MTTFd is used, only single MTTFd as in case of none redundancy are longer supported.
    /// Implements EN ISO 13849-1 Formel K.17 or K.19.
    /// </summary>
    /// <param name="mttfd">Mean possibility to fail dangerously of single channel in years</param>
    /// <param name="architecture">Architecture category</param>
    /// <param name="dc">DC in percent</param>
    /// <param name="ccfPoints">CCF points</param>
    /// <param name="subsystem">Subsystem type</param>
    /// <param name="testingChannelMttfd">Testing channel MTTFd</param>
    /// <returns>PFHd value</returns>
    public Result<Pfhd> PfhdFromMttfdIso(double mttfd, ArchitectureIso architecture, Percent dc, CcfPoints ccfPoints, SubsystemType subsystem, TestingChannelMttfd testingChannelMttfd);

    /// <summary>
    /// Calculates the PFHd for an architecture category based on a mean time to failure LevelOfTrustDoc.
    /// </summary>
    /// <param name="mttf">Mean time to failure</param>
    /// <param name="rdf">Ratio of dangerous failures in percent</param>
    /// <param name="architecture">Architecture category</param>
    /// <param name="dc">Diagnostic coverage in percent</param>
    /// <param name="t1">Maximum service life in years for one channel</param>
    /// <param name="t2">Test interval in hours</param>
    /// <param name="beta">CCF factor</param>
    /// <returns></returns>
    Result<Pfhd> PfhdFromMttfIec(double mttf, Percent rdf, ArchitectureIec architecture, Percent dc, double t1, double t2, Percent beta);

    /// <summary>
    /// Calculates the PFHd for an architecture category based on a mean time to failure LevelOfTrustDoc.
    /// </summary>
    /// <param name="mttf">Mean time to failure</param>
    /// <param name="rdf">Ratio of dangerous failures in percent</param>
    /// <param name="architecture">The architecture of the system</param>
    /// <param name="dc">Diagnostic coverage in percent</param>
    /// <param name="ccfPoints">CCF points</param>
    /// <param name="subsystem">Subsystem type</param>
    /// <param name="testingChannelMttfd">Testing channel MTTFd</param>
    /// <returns>PFHD value</returns>
    Result<Pfhd> PfhdFromMttfIso(double mttf, Percent rdf, ArchitectureIso architecture, Percent dc, CcfPoints ccfPoints, SubsystemType subsystem, TestingChannelMttfd testingChannelMttfd);

    /// <summary>
    /// Calculates the PFHd for a safety function with multiple subsystems as described in EN IEC 62061:2021 chapter 6.7.7.
    /// The <paramref name="pfhds" /> must have the same order as the subsystems in the safety function.
    /// </summary>
    /// <param name="pfhds">PFHd of the subsystems as described in EN IEC 62061:2021 chapter 6.7.7. The order of the list must execatically match the order of the subsystems in the safety function.</param>
    /// <returns>PFHd of the safety function</returns>
    Result<Pfhd> PfhdFromPfhds(Pfhd[] pfhds);

    /// <summary>
    /// Determines the possible performance level with the given PFHd
    /// </summary>
    /// <param name="pfhd">pfhd of safety function</param>
    /// <returns>Possible performance level</returns>
    Result<Business.Model.PerformanceLevel> GetPerformanceLevel(Pfhd pfhd);

    /// <summary>
    /// Determines the possible performance level with the given PFHd
    /// </summary>
    /// <param name="pfhd">pfhd of safety function</param>
    /// <returns>Possible performance level</returns>
    Result<Business.Model.PerformanceLevel> GetPerformanceLevel(Pfhd pfhd, SafeState? safeState);
    
    /// <summary>
    /// Determines the progress of the performance level with the given PFHd
    /// </summary>
    /// <param name="pfhd">pfhd of safety function</param>
    /// <returns>Possible performance level</returns>
    double GetPerformanceLevelProgress(Pfhd pfhd);

    /// <summary>
    /// Determines the possible safety integrity level with the given PFHd
    /// </summary>
    /// <param name="pfhd">pfhd of safety function</param>
    /// <returns>Possible safety integrity level</returns>
    Result<Business.Model.SafetyIntegrityLevel> GetSafetyIntegrityLevel(Pfhd pfhd);

    /// <summary>
    /// Determines the achievable safety integrity level, including adjustment of target safety integrity level required for safety integrity level
    /// </summary>
    /// <param name="pfhd">pfhd of safety function</param>
    /// <param name="silCl">Target safety integrity level required for safety integrity level/Safety Integrity Level Claim Limit</param>
    /// <returns>Possible safety integrity level</returns>
    Result<Business.Model.SafetyIntegrityLevel> GetSafetyIntegrityLevel(Pfhd pfhd, Business.Model.SafetyIntegrityLevel silCl);

    /// <summary>
    /// Determines the progress of the safety integrity level with the given PFHd
    /// </summary>
    /// <param name="pfhd">pfhd of safety function</param>
    /// <returns>Progress of safety integrity level</returns>
    double GetSafetyIntegrityLevelProgress(Pfhd pfhd);

    /// <summary>
    /// Determines the SIL Claim Limit (SIL<sub>CL</sub>) by subsystem values through the architectural constrains, diagnostic coverage (DC) and safe failure fraction (SFF).
    /// </summary>
    /// <param name="architecturalConstraints">(Optional) Determines the architectural constraints. if it omitted, it determines the architectural constraints using <paramref name="sff"/></param>
    /// <param name="dc">Diagnostic coverage</param>
    /// <param name="wellTriedComponents">Only if <paramref name="architectural constraints"/> and <paramref name="sff"/> is omitted. Marks that well tried components are used.</param>
    /// <param name="architecture">The architecture of the system</param>
    /// <returns>SIL Claim Limit (SIL<sub>CL</sub>) by subsystem values</returns>
    Result<SafetyIntegrityLevel> GetSafetyIntegrityLevel(ArchitecturalConstraints? architecturalConstraints, Percent dc, bool wellTriedComponents, ArchitectureIec architecture);

    /// <summary>
    /// Determines the structural limitation of the safety integrity level. This is the limination based from the architecture of the safety function.
    /// </summary>
    /// <param name="architecture">The architecture of the system</param>
    /// <param name="dc">Diagnostic coverage</param>
    /// <param name="wellTriedComponents">Marks that well tried components are used.</param>
    /// <returns>Structural limitation of the safety integrity level</returns>
    Result<SafetyIntegrityLevel> MaxSilStructuralLimitation(ArchitectureIec architecture, Percent dc, bool wellTriedComponents);

    /// <summary>
    /// Calculates the Safe Failure Fraction (SFF) for a list of subsystems ("element") according to Constraints IEC 62061:2021 Chapter 6.7.6.3.
    /// </summary>
    /// <param name="lambda">Grund- bzw. Restfehler λ des Teilsystems pro Stunde, in 1/h</param>
    /// <param name="lambdaDD">Fehlerrate des erkannten gefährlichen Ausfalls des Teilsystems pro Stunde, in 1/h</param>
    /// <param name="lambdaS">Fehlerrate des sicheren Ausfalls des Teilsystems pro Stunde, in 1/h</param>
    /// <param name="architecture">Architecture category</param>
    /// <returns>SFF of the subystem (percentage)</returns>
    Result<int> Sff(double[] lambda, double[] lambdaDD, double[] lambdaS, ArchitectureIec architecture);
    /// <summary>
    /// Calculates the Safe Failure Fraction (SFF) of a subsystem  according to Constraints IEC 62061:2021 Chapter 6.7.6.3.
    /// </summary>
    /// <param name="lambda">Grund- bzw. Restfehler λ des Teilsystems pro Stunde, in 1/h</param>
    /// <param name="lambdaDD">Fehlerrate des erkannten gefährlichen Ausfalls des Teilsystems pro Stunde, in 1/h</param>
    /// <param name="lambdaS">Fehlerrate des sicheren Ausfalls des Teilsystems pro Stunde, in 1/h</param>
    /// <param name="architecture">Architecture category<param>
    /// <returns>SFF of the subystem (percentage)</returns>
    Result<int> Sff(double lambda, double lambdaDD, double lambdaS, ArchitectureIec architecture);

    /// <summary>
    /// Calculates the sum of LambdaDe (Lambda dangerous euqivalent) for a channel (1oo1 or 1002) based on the architecture and Dc factor. Technically equal to (1 - DC) * λDe according to DIN EN ISO 13849-1 K.21
    /// </summary>
    /// <param name="lambdaDs">MTTFd -values of components</param>
    /// <param name="dcs">Dc -values of components</param>
    /// <param name="t1">T1 (deadline of manual check) in years</param>
    /// <param name="t2">T2 (checking period by the sensor) in h -> 1/h</param>
    /// <param name="beta">beta (CCF factor) in percentage value -> Value between 0.5 and 5% (might need to be verified and thus adjusted by the application using this calculation)</param>
    /// <param name="architecture">Architecture category</param>
    /// <returns>Sum of LambdaDes of the channel</returns>
    Result<double> SumLambdaDes(double[] lambdaDs, Percent[] dcs, double t1, double t2, Percent beta, ArchitectureIec architecture);

    /// <summary>
    /// Calculates the lowest MTTFd for a combination of channels; a channel is a linked electrical safety feature as per iso13849-1 7.1.4
    /// </summary>
    /// <param name="t1s">MTTFd -values of channels</param>
    /// <returns>Lowest MTTFd value of the channels</returns>
    Result<double> T1FromT1s(double[] t1s);

    /// <summary>
    /// Calculates T2 from testing frequency
    /// </summary>
    /// <param name="frequency">Testing Frequency</param>
    /// <returns>T2</returns>
    double T2(Frequency frequency);
}

/// <summary>
/// Read-only set of results that a calculated element exposes once evaluated: the achieved PFHd,
/// the service life T1, and the performance and integrity levels reached. VdmaDbFileName is
/// nullable, so consumers must handle elements that were not taken from a manufacturer data file.
/// </summary>
public interface ISafetyValuesBase
{
    /// <summary>
    /// Probability of dangerous failure per hour of the evaluated element; the performance level
    /// and integrity level below are expected to correspond to this value.
    /// </summary>
    Pfhd Pfhd { get; }

    /// <summary>
    /// Service life in years; the channel contract documents T1 in years, so callers must not pass
    /// hours here.
    /// </summary>
    double T1 { get; }

    Model.PerformanceLevel Pl { get; }

    Model.SafetyIntegrityLevel Sil { get; }

    /// <summary>
    /// Null when the values were entered by hand rather than read from a manufacturer data file.
    /// </summary>
    string? VdmaDbFileName { get; }
}
