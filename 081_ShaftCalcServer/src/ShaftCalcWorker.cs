/*
 * Serves one client over a named pipe. It reads CalcRequestMessage objects in a loop and passes
 * each request's gearbox data, load data and oil temperature to
 * HydraShaftCalcAdapter.calcShaftData. It then writes back a CalcResponseMessage that holds either
 * the result or an error text with its stack trace. The loop runs until the pipe reports it is
 * disconnected, and the stream is disposed on every exit path.
 */
using Bravaza.PipeIPCTools;
using System.Diagnostics;
using System.IO.Pipes;
using System;
using HydraShaftCalcInterfaces;
using HydraShaftCalc;
using HydraCalc.DataModel;

namespace ShaftCalcServer
{
    internal class ShaftCalcWorker
    {
        #region Class members
        /// <summary>
        /// Sleep length for TerminationWait, in milliseconds.
        /// </summary>
        private const int MillisecondsTimeout = 10000; // 10 seconds
        #endregion

        #region Private properties
        /// <summary>
        /// Stays null until construction succeeds, which the null-conditional Dispose in the
        /// finally block relies on.
        /// </summary>
        private PipeIpcServerStream _pipeStream;
        #endregion

        #region Public methods

        /// <summary>
        /// Blocks the caller until the single client disconnects, then returns without accepting
        /// another connection.
        /// </summary>
        public void Start(String pipeName)
        {
            try
            {
                var pid = Process.GetCurrentProcess().Id;
                // A failure creating the pipe or waiting for a client returns silently; the outer
                // finally still disposes a constructed stream.
                try
                {
                    _pipeStream = new PipeIpcServerStream(pipeName);
                    _pipeStream.WaitForConnect();
                }
                catch (Exception)
                {
                    return;
                }

                // Numbers requests for the debug log only; the first request is logged as No. 1.
                var iter = 0;

                while (_pipeStream.IsConnected)
                {
                    CalcResponseMessage responseMessage = null;
                    CalcRequestMessage requestMessage = null;
                    try
                    {
                        // Blocks until a whole message arrives; failures here, including the
                        // client closing the pipe, go to the catch blocks below.
                        requestMessage = _pipeStream.Read<CalcRequestMessage>();
                        iter++;
                        DebugOutput("==============================================");
                        DebugOutput($"Request No. {iter}\n");
                        DebugOutput("Gearbox Request");
                        DebugOutput("Gearbox data:");
                        DebugOutput(requestMessage.GearboxData);
                        DebugOutput($"Temperature:{requestMessage.OilTemperature}");
                        DebugOutput("----------------------------------------------");
                        responseMessage = new CalcResponseMessage();

                        var adapter = new HydraShaftCalcAdapter();
                        // Times only the calcShaftData call, not pipe reads or writes.
                        var stopwatch = new Stopwatch();
                        stopwatch.Start();
                        var results = adapter.calcShaftData(requestMessage.GearboxData, requestMessage.LoadData, requestMessage.OilTemperature);
                        stopwatch.Stop();
                        DebugOutput($"Elapsed time: {stopwatch.ElapsedMilliseconds} ms\n");

                        // Result is set only when calcShaftData returns normally; otherwise a
                        // catch block builds a fresh response carrying ErrorMessage and
                        // StackTrace, so the client gets either a result or an error.
                        responseMessage.Result = results;

                        DebugOutput("==============================================");
                    }
                    catch (AggregateException ae)
                    {
                        // Caught ahead of the general handler so the inner exception's message and
                        // stack trace are reported instead of the wrapper's; a dropped pipe ends
                        // the loop without replying.
                        if (!_pipeStream.IsConnected)
                        {
                            DebugOutput("Named pipe client disconnected!");
                            break;
                        }

                        DebugOutput("Something bad happened.");
                        responseMessage = new CalcResponseMessage();
                        responseMessage.ErrorMessage = ae.InnerException.Message;
                        responseMessage.StackTrace = ae.InnerException.StackTrace;
                    }
                    catch (Exception ex)
                    {
                        // While still connected, the error becomes a reply so the client is
                        // answered and the loop keeps serving.
                        if (_pipeStream.IsConnected)
                        {
                            DebugOutput("Something bad happened.");
                            responseMessage = new CalcResponseMessage();
                            responseMessage.ErrorMessage = ex.Message;
                            responseMessage.StackTrace = ex.StackTrace;
                        }
                        else
                        {
                            DebugOutput("Named pipe client disconnected!");
                            break;
                        }
                    }

                    // A failed write while still connected is swallowed and the loop goes back to
                    // reading; only a disconnect ends it.
                    if (responseMessage != null)
                        try
                        {
                            DebugOutput("Sending result data to client...");
                            _pipeStream.Write(responseMessage);
                        }
                        catch (Exception)
                        {
                            if (!_pipeStream.IsConnected)
                            {
                                DebugOutput("Named pipe client disconnected!");
                                break;
                            }
                        }
                }

                DebugOutput("Pipe IPC client disconnected.");
            }
            catch (Exception x)
            {
                // Exceptions escaping the inner handlers are printed (DEBUG builds only) and
                // swallowed, so Start returns normally.
                DebugOutput(x.Message + "\n" + x.StackTrace);
            }
            finally
            {
                _pipeStream?.Dispose();
            }
        }
        #endregion

        #region Debug methods
        /// <summary>
        /// The Conditional attribute strips calls to this method from non-DEBUG builds, along with
        /// the evaluation of their arguments; it prints each descriptor property on its own "Name:
        /// value" line.
        /// </summary>
        [Conditional("DEBUG")]
        private void DebugOutput(Hydra_GearboxDescriptor gearbox)
        {
            Console.Write("GearboxType: ");
            Console.WriteLine(gearbox.GearboxType);

            Console.Write("GearboxStage: ");
            Console.WriteLine(gearbox.GearboxStage);

            Console.Write("GearboxSize: ");
            Console.WriteLine(gearbox.GearboxSize);

            Console.Write("GearboxTeethNoZ1: ");
            Console.WriteLine(gearbox.GearboxTeethNoZ1);

            Console.Write("GearboxTeethNoZ2: ");
            Console.WriteLine(gearbox.GearboxTeethNoZ2);

            Console.Write("MotorType: ");
            Console.WriteLine(gearbox.MotorType);

            Console.Write("MotorFrameSize: ");
            Console.WriteLine(gearbox.MotorFrameSize);

            Console.Write("MotorRatedPower: ");
            Console.WriteLine(gearbox.MotorRatedPower);

            Console.Write("MotorVentilation: ");
            Console.WriteLine(gearbox.MotorVentilation);

            Console.Write("GearboxOutputShaftType: ");
            Console.WriteLine(gearbox.GearboxOutputShaftType);

            Console.Write("GearboxOutputShaftDiameter: ");
            Console.WriteLine(gearbox.GearboxOutputShaftDiameter);

            Console.Write("GearboxOutputShaftLength: ");
            Console.WriteLine(gearbox.GearboxOutputShaftLength);

            Console.Write("GearboxMountingType: ");
            Console.WriteLine(gearbox.GearboxMountingType);

            Console.Write("GearboxReinforcedBearing: ");
            Console.WriteLine(gearbox.GearboxReinforcedBearing);

            Console.Write("GearboxOutputSide: ");
            Console.WriteLine(gearbox.GearboxOutputSide);

            Console.Write("MountingPosition: ");
            Console.WriteLine(gearbox.MountingPosition);

            Console.Write("GearboxOil: ");
            Console.WriteLine(gearbox.GearboxOil);

            Console.Write("GearboxAdapterType: ");
            Console.WriteLine(gearbox.GearboxAdapterType);
        }
        #endregion

        #region Debug method overloads
        /// <summary>
        /// The same DEBUG-only removal applies, so interpolated strings passed here are never built
        /// in other builds.
        /// </summary>
        [Conditional("DEBUG")]
        private void DebugOutput(string message)
        {
            Console.WriteLine(message);
        }
        

        /// <summary>
        /// Sleeps for MillisecondsTimeout (10 s); also removed outside DEBUG builds.
        /// </summary>
        [Conditional("DEBUG")]
        private void TerminationWait()
        {
            System.Threading.Thread.Sleep(MillisecondsTimeout);
        }
        #endregion
    }
}
