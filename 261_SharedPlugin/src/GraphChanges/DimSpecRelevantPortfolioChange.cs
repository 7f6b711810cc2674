using System.Collections.Generic;
using Cyravex.Plugin;
using Shared.Plugin;
using Shared.Plugin.Mediator;
using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.Plugin.GraphChanges;

/// <summary>
/// Mediator notification that is raised whenever the axis relevant portfolio data changed, e.g. <see cref="AxisDriveTypeChanged"/>.
/// </summary>
/// <param name="Graph">The graph in we are currently working</param>
/// <param name="AxisId">Id of the axis</param>
/// <param name="MotorSeries">List of the all the motor series</param>
/// <param name="GearBoxSeries">List of all the gearbox series</param>
/// <param name="AxisDriveTypeChanged">Flag is set when the "PowerTransmissionType" value gets changed.</param>
/// <param name="StandardSupplySystem">value of the standard supply system</param>
/// <param name="IsGearboxPortfolioEnabled">flag is set based on <see cref="GearboxCategory"/> value.</param>
/// <param name="GearboxCategory">value of the gearbox category, normal or premium.</param>
public sealed record DimSpecRelevantPortfolioChange(IGraph Graph,
                                            string AxisId,
                                            IReadOnlyList<int> MotorSeries,  
                                            IReadOnlyList<int> GearBoxSeries,
                                            bool AxisDriveTypeChanged,
                                            StandardSupplySystem StandardSupplySystem,
                                            bool IsGearboxPortfolioEnabled,
                                            GearboxCategory GearboxCategory) : GraphChangeBase(Graph);
