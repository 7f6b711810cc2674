using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using System.Reflection.Metadata;
using System.Reflection.Metadata.Ecma335;
using System.Reflection.PortableExecutable;
using Cyravex.Plugin;
using Cyravex.Shared.FeatureFlag;
using Dalrilin.CPD.Designer.Tests;
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.SerializationHelper;
using Desktop.Common.Infrastructure.Globalization;
using Desktop.Common.UI.Frontend;
using Desktop.DCLink.PlugIn.Types;
using Microsoft.Extensions.DependencyInjection;
using Shared.Base.GuidPool;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.Infrastructure.Commons.ObjectManager;
using Shared.Common.Infrastructure.Commons.SizerVersionHelper;
using Shared.Common.Infrastructure.Globalization;
using Shared.Common.PlugIn.SizerVersionControl;
using Shared.DCLink.DomainModel;
using Shared.Motor.ApplicationServices.SS_DEV_GetDetails4Developer;
using Siemens.Sizer.Logging.Interfaces;
using Siemens.Sizer.Significance;
using Xunit;

namespace Desktop.Plugin.Tests;

/// <summary>
/// The drive-sizing plug-in configured as the shell does it: Configure, then OnConfigured with the host's services.
/// </summary>
public class SizerDesktopPluginTests
{
    /// <summary>
    /// Configure runs instruction by instruction through reflection (see <see cref="Run"/>), since its
    /// DependencyBuilder.BuildDependencies names two WPF types: 130's FormatHelper (the printing IFormatHelper) and SizerDesktopGlobalization, whose
    /// registrations are left out; ICultureProvider and ISizerGlobalization get stand-ins, ISizerDesktopGlobalization none.
    /// </summary>
    private static (SizerDesktopPlugin Plugin, Exception Stop) Configure(IGraph graph)
    {
        // The ECS engine's settings and model are not in the tree: their plainest forms, as the engine's own test writes them.
        var engine = Path.Combine(AppContext.BaseDirectory, "BravazaEngine");
        // Both files go into the engine folder under the test output, which must already exist;
        // they are rewritten on every Configure call, so each test starts from the same settings.
        File.WriteAllText(Path.Combine(engine, "configurator.json"), """{ "SizerAdapterOptions": { "EnableCache": false }, "ConfiguratorOptions": { "ModelPath": "model.json" } }""");
        File.WriteAllText(Path.Combine(engine, "model.json"), """{ "Objects": [] }""");
        var plugin = new SizerDesktopPlugin();
        var standIns = new Dictionary<Type, object>
        {
            [typeof(Desktop.Plugin.ICultureProvider)] = Fake<Desktop.Plugin.ICultureProvider>.Of(),
            [typeof(ISizerGlobalization)] = Fake<ISizerGlobalization>.Of()
        };
        // Arguments follow IL slot order: slot 0 is the plug-in instance for ldarg.0, slot 1 the
        // IoC container passed as null, and slot 2 the feature service stub.
        Run(typeof(SizerDesktopPlugin).GetMethod(nameof(SizerDesktopPlugin.Configure), [typeof(IIoCContainer), typeof(IFeatureService)]), [plugin, null, Fake<IFeatureService>.Of()], standIns);
        // Every host member other than the graph getter is looked up by name on
        // IBackendServiceContainer and invoked on this deep stub. Property getters such as
        // get_Graph are ordinary methods, so GetMethod finds them.
        var host = DeepFake.Of<IBackendServiceContainer>();
        // Record.Exception turns the expected stop inside OnConfigured into a returned value, so
        // the configured plug-in is still handed back for the assertions.
        var stop = Record.Exception(() => plugin.OnConfigured(null, Fake<IBackendServiceContainer>.Of((name, args) => name == "get_Graph"
            ? graph
            : typeof(IBackendServiceContainer).GetMethod(name)!.Invoke(host, args)), DeepFake.Of<IPlatformServiceContainer>()));
        return (plugin, stop);
    }

    /// <summary>
    /// Runs a method's IL through reflection, and BuildDependencies likewise where it is called. A call or constructor whose
    /// types need WPF is left out, and so is every call that takes what it made, unless a stand-in is given for that type.
    /// </summary>
    private static object Run(MethodInfo method, object[] arguments, Dictionary<Type, object> standIns)
    {
        // The IL bytes are read from the assembly file on disk, through the method's metadata
        // token and its body's relative virtual address.
        using var pe = new PEReader(File.OpenRead(method.Module.Assembly.Location));
        var metadata = pe.GetMetadataReader();
        var il = pe.GetMethodBody(metadata.GetMethodDefinition(MetadataTokens.MethodDefinitionHandle(method.MetadataToken)).RelativeVirtualAddress).GetILBytes();
        // Maps each opcode's numeric value to its OpCode, including the two-byte forms, whose
        // value has 0xFE in the high byte.
        var opCodes = typeof(OpCodes).GetFields().Select(f => (OpCode)f.GetValue(null)!).ToDictionary(o => o.Value);
        var locals = new object[32];
        var stack = new Stack<object>();
        // Sentinel for a value that a skipped call would have produced; it is only ever compared
        // by reference.
        var wpf = new object();
        for (var i = 0; ;)
        {
            // Two-byte opcodes start with the 0xFE prefix; their value is rebuilt as 0xFE00 plus
            // the second byte, and op.Size then steps over both bytes.
            var op = opCodes[il[i] == 0xFE ? (short)(0xFE00 | il[i + 1]) : il[i]];
            i += op.Size;
            // Reads the operand and moves i past it. Short branches are signed bytes, short
            // variable and integer operands are one byte, and everything else handled here
            // (tokens, long branches, 32-bit integers) is four little-endian bytes.
            var operand = op.OperandType switch
            {
                OperandType.InlineNone => 0,
                OperandType.ShortInlineBrTarget => (sbyte)il[i++],
                OperandType.ShortInlineVar or OperandType.ShortInlineI => il[i++],
                _ => BitConverter.ToInt32(il, (i += 4) - 4)
            };
            // Gives the slot for ldarg, ldloc and stloc: the short forms take it from the operand,
            // the others from the trailing digit, so ldarg.2 gives '2' - '0' = 2.
            var index = op.Name!.Contains(".s") ? operand : op.Name[^1] - '0';
            // Only the opcode family before the first dot is matched, so ldarg.0 and ldarg.s share
            // one case; an opcode that isn't listed throws NotSupportedException naming it.
            switch (op.Name.Split('.')[0])
            {
                case "nop": break;
                // Returning the top of the stack, if any, hands the interpreted method's result
                // back to whoever called Run, including a recursive Run for BuildDependencies.
                case "ret": return stack.Count > 0 ? stack.Pop() : null;
                case "ldarg": stack.Push(arguments[index]); break;
                case "ldloc": stack.Push(locals[index]); break;
                case "stloc": locals[index] = stack.Pop(); break;
                case "ldnull": stack.Push(null); break;
                case "ldstr": stack.Push(method.Module.ResolveString(operand)); break;
                // The constant forms without an operand carry their value in the last character,
                // so ldc.i4.3 pushes 3; the others push the operand read above.
                case "ldc": stack.Push(op.OperandType == OperandType.InlineNone ? op.Name[^1] - '0' : operand); break;
                case "mul": stack.Push((int)stack.Pop() * (int)stack.Pop()); break;
                case "pop": stack.Pop(); break;
                case "dup": stack.Push(stack.Peek()); break;
                case "ldfld": stack.Push(method.Module.ResolveField(operand)!.GetValue(stack.Pop())); break;
                case "ldsfld": stack.Push(method.Module.ResolveField(operand)!.GetValue(null)); break;
                case "stsfld": method.Module.ResolveField(operand)!.SetValue(null, stack.Pop()); break;
                case "ldftn": stack.Push(method.Module.ResolveMethod(operand)); break;
                // Branch offsets count from the end of the branch instruction, which is where i
                // already points.
                case "br": i += operand; break;
                // A null, a boxed 0 or false counts as false; any other value counts as true.
                case "brtrue": if (stack.Pop() is not (null or 0 or false)) i += operand; break;
                case "brfalse": if (stack.Pop() is null or 0 or false) i += operand; break;
                case "call" or "callvirt" or "newobj":
                    MethodBase callee;
                    try
                    {
                        // ResolveMethod throws FileNotFoundException when the callee's assembly
                        // can't be loaded, which is how a call that needs WPF shows up here.
                        callee = method.Module.ResolveMethod(operand);
                    }
                    catch (FileNotFoundException)
                    {
                        // The signature is read from metadata instead, to learn how many stack
                        // entries to drop and whether to push the sentinel. A call or callvirt
                        // drops one more entry than it has parameters, for the instance; newobj
                        // drops just its arguments.
                        var (count, returns) = Signature(metadata, MetadataTokens.EntityHandle(operand));
                        for (var n = 0; n < count + (op.Name == "newobj" ? 0 : 1); n++) stack.Pop();
                        if (returns || op.Name == "newobj") stack.Push(wpf);
                        break;
                    }

                    // The key that 261's Component reads from a resource that is not in the tree (README) is not made up: the
                    // test starts behind it, without one (only the DTBE database's contexts take it).
                    if (callee!.Name == "GetComponent")
                    {
                        stack.Push(null);
                        break;
                    }

                    var parameters = callee.GetParameters();
                    var values = new object[parameters.Length];
                    // IL pushes arguments from first to last, so they are popped from the last
                    // parameter back to the first, before the instance that lies below them.
                    for (var n = values.Length - 1; n >= 0; n--) values[n] = stack.Pop();
                    var target = callee.IsStatic || op.Name == "newobj" ? null : stack.Pop();
                    // A constructor always yields its new object; otherwise only a non-void method
                    // pushes a result. The MethodInfo cast is reached only when the callee isn't a
                    // constructor.
                    var returnsValue = op.Name == "newobj" || ((MethodInfo)callee).ReturnType != typeof(void);
                    var wpfAt = Array.IndexOf(values, wpf);
                    if (wpfAt >= 0 && !standIns.TryGetValue(parameters[wpfAt].ParameterType, out values[wpfAt]) || target == wpf)
                    {
                        if (returnsValue) stack.Push(wpf);
                        break;
                    }

                    // Delegate construction in IL passes the target and an ldftn method, which
                    // Delegate.CreateDelegate takes as they are. BuildDependencies is interpreted
                    // as well, with its instance as argument 0, so its WPF registrations are
                    // skipped the same way. Everything else really runs.
                    object result = callee switch
                    {
                        ConstructorInfo { DeclaringType.BaseType: var b } c when b == typeof(MulticastDelegate) => Delegate.CreateDelegate(c.DeclaringType!, values[0], (MethodInfo)values[1]),
                        ConstructorInfo c => c.Invoke(values),
                        MethodInfo { Name: "BuildDependencies" } m => Run(m, [target], standIns),
                        _ => Invoke(callee, target, values)
                    };
                    if (returnsValue) stack.Push(result);
                    break;
                default: throw new NotSupportedException(op.Name);
            }
        }
    }

    private static object Invoke(MethodBase callee, object target, object[] values)
    {
        try
        {
            // Unwraps the TargetInvocationException that reflection wraps around the callee's
            // exception, so Record.Exception and the assertions see the callee's own exception.
            return callee.Invoke(target, values);
        }
        catch (TargetInvocationException e)
        {
            throw e.InnerException!;
        }
    }

    /// <summary>Parameter count and whether something is returned, read from the signature of a method that can't be loaded.</summary>
    private static (int Count, bool Returns) Signature(MetadataReader metadata, EntityHandle handle)
    {
        // A generic method instantiation refers to its generic method, whose signature holds the
        // parameter count.
        if (handle.Kind == HandleKind.MethodSpecification)
        {
            handle = metadata.GetMethodSpecification((MethodSpecificationHandle)handle).Method;
        }

        // The callee is either defined in the interpreted module or referenced through a member
        // reference; both kinds carry a signature blob.
        var blob = metadata.GetBlobReader(handle.Kind == HandleKind.MethodDefinition
            ? metadata.GetMethodDefinition((MethodDefinitionHandle)handle).Signature
            : metadata.GetMemberReference((MemberReferenceHandle)handle).Signature);
        // After the header, a generic method's signature carries its generic parameter count,
        // which is skipped to reach the parameter count. The return type follows, and Void means
        // nothing is pushed.
        if (blob.ReadSignatureHeader().IsGeneric) blob.ReadCompressedInteger();
        var count = blob.ReadCompressedInteger();
        return (count, blob.ReadSignatureTypeCode() != SignatureTypeCode.Void);
    }

    [Fact]
    public void The_plugins_registrations_resolve_except_those_that_need_wpf_and_hand_on_the_hosts_graph()
    {
        var (graph, store) = InMemoryGraph.Create();
        var (plugin, stop) = Configure(graph);
        // Here OnConfigured stops at the report providers, whose format helpers need the WPF globalization.
        Assert.Contains(nameof(ISizerDesktopGlobalization), stop.Message);
        Assert.Contains("ConfigurePrintProviders", stop.StackTrace);

        // The registrations are reached through private members: the plug-in's dependency builder,
        // the builder's service collection and its built provider.
        var builder = typeof(SizerDesktopPlugin).GetField("_dependencies", BindingFlags.NonPublic | BindingFlags.Instance)!.GetValue(plugin)!;
        var services = (IServiceCollection)builder.GetType().GetField("_netContainer", BindingFlags.NonPublic | BindingFlags.Instance)!.GetValue(builder)!;
        var provider = (IServiceProvider)builder.GetType().GetProperty("ServiceProvider")!.GetValue(builder)!;
        // Each registered service type is resolved once. A failure is accepted only when its text
        // names one of the WPF-bound types or the PresentationFramework assembly; otherwise the
        // assertion message names the type and the error.
        foreach (var type in services.Select(d => d.ServiceType).Distinct())
        {
            var error = Record.Exception(() => Assert.NotNull(provider.GetService(type)));
            Assert.True(error is null || new[] { nameof(ISizerDesktopGlobalization), "Printing.Helpers.IFormatHelper", "PresentationFramework" }.Any(error.ToString().Contains),
                $"{type}: {error}");
        }

        // The object manager must point at the project of the graph that the host handed in, and
        // the plug-in's status service must be the very same instance under both interfaces.
        Assert.Equal(store.Project.Id, provider.GetService<IReadOnlyObjectManager>().GetProjectId());
        Assert.Same(provider.GetService<ISizerStatusCalculationService>(), provider.GetService<Cyravex.Plugin.IStatusCalculationService>());
        var converterConfiguration = plugin.GetProgramModules().Single(m => m.GetType().Name == "FrequencyConverterConfigurationModule");
        // The frequency converter configuration module must hold the navigation service from the
        // container, not a separate instance.
        Assert.Same(provider.GetService<ISizerNavigationService>(), converterConfiguration.GetType().GetProperty("NavigationService")!.GetValue(converterConfiguration));
        Assert.NotNull(provider.GetService<IServiceBase<DEV_GetDetails4DeveloperInput, DEV_GetDetails4DeveloperResult>>());
        Assert.NotNull(provider.GetService<IPropertiesItemProvider>());
        Assert.NotNull(provider.GetService<ISizerLogger>());
    }

    [Fact]
    public void A_project_of_a_supported_release_opens_and_the_shells_repair_migrates_it_to_this_version()
    {
        var (graph, store) = InMemoryGraph.Create();
        var (plugin, _) = Configure(graph);
        var dcLink = store.Project.CreateGroup("DC link", DcLinkGroupType.GetInstance());
        // A DC link of 2023_02 (power factors on the group), its type id kept as the host keeps it.
        dcLink.SetProperty("GroupTypeId", Guids4Plugin.DcLinkGroupTypeId.ToString());
        dcLink.StoreSZDouble("DCLinkPowerContinuousPowerFactor", new SZDouble(0.8));
        dcLink.StoreSZDouble("DCLinkPowerMaxPowerFactor", new SZDouble(0.9));

        // The shell hands in its file and program versions; the release is the one that the drive objects carry.
        dcLink.StoreString("SIZER_Version", PublishedSizerVersions.VersionTag4Version4_06.ToString());
        // Both shell versions are the same in the two checks, so the refusal comes only from the
        // release stored on the DC link.
        Assert.False(plugin.CanGraphBeLoaded(graph, new Version(1, 0), new Version(1, 0)));
        dcLink.StoreString("SIZER_Version", PublishedSizerVersions.VersionTag4Version2023_02.ToString());
        Assert.True(plugin.CanGraphBeLoaded(graph, new Version(1, 0), new Version(1, 0)));

        // Repair is expected to move the power factors into a stored power group list, drop the
        // old per-group key and stamp the current version, as the assertions below check.
        plugin.RepairSolutionGraph(graph, new Version(1, 0), new Version(1, 0));

        var powerGroup = Assert.Single(dcLink.RestoreListJson<PowerGroupInfoStorage>("DcLinkPowerGroups"));
        Assert.Equal(0.8, powerGroup.PowerFactors.ContinuousPowerFactor.Value);
        Assert.Null(dcLink.RestoreSZDouble("DCLinkPowerContinuousPowerFactor"));
        Assert.Equal(TstReadVersionInfo.GetCurrentSizerVersion().ToString(), dcLink.RestoreString("SIZER_Version"));
    }
}
