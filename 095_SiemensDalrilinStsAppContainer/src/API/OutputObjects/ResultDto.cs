/*
 * Immutable bundle of calculation results: the selected motor as a text element, the soft-starter
 * list, and three charts. The chart slots take ChartElement values like those returned by
 * AppInterface's torque, current and starter-cycle getters. The constructor stores whatever it is
 * given, null included.
 */
using Sts.Engine;
using Sts.Engine.VirtualUI;
using System.Collections.Generic;

namespace Siemens.Dalrilin.Sts.AppContainer.API.OutputObjects
{
    public class ResultDto
    {
        public TextInputElement SelectedMotor { get; }

        public IList<SoftStarter> SoftStarters { get; }

        public ChartElement TorqueChart { get; }

        public ChartElement CurrentChart { get; }

        public ChartElement CycleGraph { get; }

        public ResultDto(TextInputElement selectedMotor, IList<SoftStarter> softStarters, ChartElement torqueChart, ChartElement currentChart, ChartElement cycleGraph)
        {
            SelectedMotor = selectedMotor;
            SoftStarters = softStarters;
            TorqueChart = torqueChart;
            CurrentChart = currentChart;
            CycleGraph = cycleGraph;
        }
    }
}
