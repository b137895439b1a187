using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using GBT_Comm_Fun;

namespace CapabilityHost
{
    /// <summary>
    /// Does the host's part for a capability plug-in: `CapabilityHost <plug-in> '<command>' ...`
    /// loads the plug-in assembly (a path, or the name of an assembly that the build put in
    /// &lt;repository&gt;/*/bin/Debug/), creates its IGBT_UWP_Capability_interface class, subscribes
    /// Capability_Event, prints IsSupport() and Support_Flag, sends each command to
    /// Get_SetCapability and prints the returned Device_Capability_Desp and every event, as JSON.
    /// </summary>
    internal static class Program
    {
        private static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("usage: CapabilityHost <plug-in assembly name or path> ['<command>' ...]");
                return 2;
            }
            string path = FindPlugIn(args[0]);
            if (path == null)
            {
                Console.Error.WriteLine("no plug-in assembly " + args[0] + " (build it first, or give its path)");
                return 2;
            }

            Assembly assembly = Assembly.LoadFrom(path);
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
            Console.WriteLine("IsSupport: " + plugIn.IsSupport());
            Console.WriteLine("Support_Flag: " + plugIn.Support_Flag);

            int result = 0;
            foreach (string command in args.Skip(1))
            {
                Console.WriteLine("command: " + command);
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
            return Directory.GetDirectories(root)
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
