using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Threading;
using GBT_Comm_Fun;

namespace CapabilityHost
{
    /// <summary>
    /// Does the host's part for a capability plug-in: `CapabilityHost <plug-in> '<command>' ...`
    /// loads the plug-in assembly (a path, or the name of an assembly that the build put in
    /// &lt;repository&gt;/*/bin/Debug/), creates its IGBT_UWP_Capability_interface class, subscribes
    /// Capability_Event, prints IsSupport() and Support_Flag, sends each command to
    /// Get_SetCapability and prints the returned Device_Capability_Desp and every event, as JSON.
    /// Where the plug-in has them it also calls SetNewEventForUpdate (printing every UI_Event) and
    /// sends the commands to Get_SetCapability_wpf; --wait N runs the dispatcher N seconds after
    /// the commands so that the plug-in's timers tick.
    /// </summary>
    internal static class Program
    {
        private static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("usage: CapabilityHost <plug-in assembly name or path> ['<command>' ...] [--wait <seconds>]");
                return 2;
            }
            string path = FindPlugIn(args[0]);
            Assembly assembly = null;
            try
            {
                assembly = path == null ? null : Assembly.LoadFrom(path);
            }
            catch (BadImageFormatException)
            {
            }
            if (assembly == null)
            {
                Console.Error.WriteLine("no plug-in assembly " + args[0] + " (build it first, or give its path)");
                return 2;
            }

            Type type = LoadableTypes(assembly).FirstOrDefault(t =>
                t.IsClass && !t.IsAbstract && typeof(IGBT_UWP_Capability_interface).IsAssignableFrom(t));
            if (type == null)
            {
                Console.Error.WriteLine(path + " has no class implementing IGBT_UWP_Capability_interface");
                return 2;
            }
            Console.WriteLine("plug-in: " + type.FullName + " (" + path + ")");

            var plugIn = (IGBT_UWP_Capability_interface)Activator.CreateInstance(type);
            plugIn.Capability_Event += lstDCD =>
                Console.WriteLine("Capability_Event: " + Json_Fun.Get_Json_String(lstDCD, typeof(List<Device_Capability_Desp>)));
            // Where the plug-in has them, the host also hands it its update event (SetNewEventForUpdate)
            // and sends the commands to its full command set (Get_SetCapability_wpf); "cap:<command>"
            // still goes to Get_SetCapability.
            MethodInfo setNewEvent = type.GetMethod("SetNewEventForUpdate", new[] { typeof(GBT_Capability_Event_delegate) });
            if (setNewEvent != null)
            {
                GBT_Capability_Event_delegate uiEvent = lstDCD =>
                    Console.WriteLine("UI_Event: " + Json_Fun.Get_Json_String(lstDCD, typeof(List<Device_Capability_Desp>)));
                setNewEvent.Invoke(plugIn, new object[] { uiEvent });
            }
            MethodInfo wpfCommand = type.GetMethod("Get_SetCapability_wpf", new[] { typeof(string), typeof(string).MakeByRefType() });
            Console.WriteLine("IsSupport: " + plugIn.IsSupport());
            Console.WriteLine("Support_Flag: " + plugIn.Support_Flag);

            int result = 0;
            List<string> commands = args.Skip(1).ToList();
            double wait = 0;
            int waitAt = commands.IndexOf("--wait");
            if (waitAt >= 0 && waitAt + 1 < commands.Count)
            {
                wait = double.Parse(commands[waitAt + 1], System.Globalization.CultureInfo.InvariantCulture);
                commands.RemoveRange(waitAt, 2);
            }
            foreach (string line in commands)
            {
                string command = line;
                Console.WriteLine("command: " + command);
                if (wpfCommand != null && !command.StartsWith("cap:"))
                {
                    try
                    {
                        object[] wpfArgs = { command, null };
                        bool wpfOk = (bool)wpfCommand.Invoke(plugIn, wpfArgs);
                        Console.WriteLine("Get_SetCapability_wpf: " + wpfOk);
                        Console.WriteLine("retStr: " + wpfArgs[1]);
                        if (!wpfOk)
                        {
                            result = 1;
                        }
                    }
                    catch (TargetInvocationException ex)
                    {
                        Console.WriteLine("Get_SetCapability_wpf threw " + ex.InnerException.GetType().Name + ": " + ex.InnerException.Message);
                        result = 1;
                    }
                    continue;
                }
                if (command.StartsWith("cap:"))
                {
                    command = command.Substring(4);
                }
                try
                {
                    bool ok = plugIn.Get_SetCapability(command, out Device_Capability_Desp retDesc);
                    Console.WriteLine("Get_SetCapability: " + ok);
                    Console.WriteLine("Device_Capability_Desp: " + Json_Fun.Get_Json_String(retDesc, typeof(Device_Capability_Desp)));
                    if (!ok)
                    {
                        result = 1;
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine("Get_SetCapability threw " + ex.GetType().Name + ": " + ex.Message);
                    result = 1;
                }
            }
            if (wait > 0)
            {
                // The host's UI thread runs a dispatcher: the plug-in's timers (progress reports,
                // dashboard readings) tick only while it runs.
                var frame = new DispatcherFrame();
                var stop = new DispatcherTimer { Interval = TimeSpan.FromSeconds(wait) };
                stop.Tick += (sender, e) => { stop.Stop(); frame.Continue = false; };
                stop.Start();
                Dispatcher.PushFrame(frame);
            }
            return result;
        }

        private static string FindPlugIn(string name)
        {
            if (File.Exists(name))
            {
                return Path.GetFullPath(name);
            }
            string fileName = name.EndsWith(".dll", StringComparison.OrdinalIgnoreCase) ? name : name + ".dll";
            string root = AppDomain.CurrentDomain.BaseDirectory;
            while (root != null && !File.Exists(Path.Combine(root, "Apps.sln")))
            {
                root = Path.GetDirectoryName(root.TrimEnd(Path.DirectorySeparatorChar));
            }
            if (root == null)
            {
                return null;
            }
            // Ordinal order, so that the part that builds a plug-in (the lower number) wins over a part that
            // only carries a copy of it in its bin/Debug.
            return Directory.GetDirectories(root).OrderBy(folder => folder, StringComparer.Ordinal)
                .Select(folder => Path.Combine(folder, "bin", "Debug", fileName))
                .FirstOrDefault(File.Exists);
        }

        private static IEnumerable<Type> LoadableTypes(Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException ex)
            {
                return ex.Types.Where(t => t != null);
            }
        }
    }
}
