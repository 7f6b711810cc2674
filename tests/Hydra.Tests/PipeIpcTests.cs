/*
 * Runs a pipe IPC server on a background task and a client in the test body, exchanging one
 * request and two responses.
 */
using Bravaza.PipeIPCTools;
using HydraCalc.DataModel;
using HydraShaftCalc;
using HydraShaftCalcInterfaces;
using Xunit;

namespace Hydra.Tests;

public class PipeIpcTests
{
    // The shaft-calculation server's protocol: one CalcRequestMessage in, one CalcResponseMessage out, over a
    // named pipe (a Unix domain socket here, where pipes have no message mode).
    [Fact]
    public void RequestAndAnswerCrossTheNamedPipe()
    {
        // A fresh name on each run keeps parallel or repeated runs from reaching another test's
        // server.
        string pipeName = "hydra-test-" + Guid.NewGuid().ToString("N");
        var server = Task.Run(() =>
        {
            using var pipe = new PipeIpcServerStream(pipeName);
            pipe.WaitForConnect();
            var request = pipe.Read<CalcRequestMessage>();
            // Both answers derive from the request, so they prove it arrived intact: 800 / 10
            // gives 80, and the type K comes back in ErrorMessage.
            pipe.Write(new CalcResponseMessage { Result = new Hydra_ShaftCalcResults { MechanicalUtilization = request.LoadData.GearboxMaxOutputTorque / 10 } });
            pipe.Write(new CalcResponseMessage { ErrorMessage = request.GearboxData.GearboxType });
        });

        using var client = new PipeIpcClientStream(pipeName);
        client.Connect(10000);
        client.Write(new CalcRequestMessage
        {
            GearboxData = new Hydra_GearboxDescriptor { GearboxType = "K", GearboxSize = 50 },
            LoadData = new Hydra_LoadDescriptor { GearboxMaxOutputTorque = 800 },
            OilTemperature = 70
        });
        Assert.Equal(80, client.Read<CalcResponseMessage>().Result.MechanicalUtilization);
        Assert.Equal("K", client.Read<CalcResponseMessage>().ErrorMessage);
        // Waits up to ten seconds so that a server failure surfaces here through the task.
        server.Wait(10000);
    }
}
