/*
 * Writes a small XML load cycle to a temp file with a unique name, imports it through
 * LoadCycleImportController and checks segment values, significances, motor-side inertia and the
 * brake flag. It then overwrites the same file with a Duration that is not a number and expects
 * InvalidOperationException with a message naming that attribute. The finally block deletes the
 * temp file whether or not an assertion fails.
 */
using System;
using System.IO;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Load.UI.Backend.LoadCycle;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Load.Infrastructure.Adapter.Interfaces;
using Shared.Services.Tests;
using Xunit;

namespace Desktop.Load.UI.Tests;

/// <summary>
/// 171's load-cycle import controller (the import screen's backend) reading an XML load cycle: the file is checked against
/// 165's LoadCycleImport.xsd first, then read into the load cycle.
/// </summary>
public class LoadCycleImportTests
{
    [Fact]
    public void An_xml_load_cycle_is_validated_against_the_schema_and_imported_segment_by_segment()
    {
        // The axis fake answers only GetLoadAdapter, with an adapter whose members all return
        // null; the controller's other dependencies are null.
        var axis = Fake<IAxis>.Of((name, _) => name == "GetLoadAdapter" ? Fake<ILoadAdapter>.Of() : null);
        var controller = new LoadCycleImportController(null, null, axis, Fake<IChangeObserver>.Of(), null, null);
        // The Guid in the file name keeps test runs from sharing a file.
        var file = Path.Combine(Path.GetTempPath(), $"cycle-{Guid.NewGuid():N}.xml");
        File.WriteAllText(file, """
            <Sz3Export Version="1">
              <Load Name="Press">
                <LoadSegment Duration="0.5" StartSpeed="0" EndSpeed="25" StartTorque="10" EndTorque="12" Brake="false" PauseType="None" MaxInertia="0.01" AccelRun="1" />
                <LoadSegment Duration="1" StartSpeed="25" EndSpeed="0" StartTorque="-4" EndTorque="-4" Brake="true" PauseType="TorqueOff" />
                <Significances DurationSignificance="2" />
                <AdditionalInertiaMotorSide Value="0.002" />
                <HasBrakeOn>true</HasBrakeOn>
              </Load>
            </Sz3Export>
            """);
        try
        {
            var load = controller.ImportFromXml(file).Load;

            Assert.Equal("Press", load.LoadName);
            Assert.Equal(2, load.LoadSegments.Count);
            Assert.Equal(25, load.LoadSegments[0].EndSpeed);
            // EndTorque is 12 in the file, and the imported first segment keeps that value as
            // EndEffect.
            Assert.Equal(12, load.LoadSegments[0].EndEffect);
            Assert.Equal(PauseType.TorqueOff, load.LoadSegments[1].PauseType);
            Assert.True(load.LoadSegments[1].Brake);
            // The single Significances element becomes the only entry, with DurationSignificance
            // 2.
            Assert.Equal(2, Assert.Single(load.Significances).DurationSignificance);
            Assert.Equal(0.002, load.AdditionalInertiaMotorSide);
            Assert.True(load.HasBrakeOn);

            // A value the schema does not allow stops the import with the validator's message.
            File.WriteAllText(file, """<Sz3Export Version="1"><Load><LoadSegment Duration="half" /></Load></Sz3Export>""");
            // The check only needs the attribute name to appear in the message, not its exact
            // wording.
            Assert.Contains("Duration", Assert.Throws<InvalidOperationException>(() => controller.ImportFromXml(file)).Message);
        }
        finally
        {
            File.Delete(file);
        }
    }
}
