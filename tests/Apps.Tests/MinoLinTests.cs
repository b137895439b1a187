using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

namespace Apps.Tests
{
    /// <summary>
    /// 013: each switch of MinoLin.exe, run as its own process (Form1 ends the process) from a copy in a
    /// temp install folder, with the stand-in scripts of stubs/os first on PATH (their calls logged), and a
    /// Mono registry in a temp folder (MONO_REGISTRY_PATH) that names the model, processor and display adapter.
    /// </summary>
    public class MinoLinTests : IDisposable
    {
        /// <summary>
        /// The processor name and the 0001 adapter's DriverDesc as Machine writes them, joined by
        /// "_". The folder with this name is the one -assign keeps, so it must change along with
        /// those values.
        /// </summary>
        private const string Identity = "Intel(R) Core(TM) i7-10870H CPU @ 2.20GHz_NVIDIA GeForce RTX 3070 Laptop GPU";

        /// <summary>
        /// This is four folders above the test assembly; Run looks for stubs/os under it.
        /// </summary>
        private static readonly string Root = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(typeof(MinoLinTests).Assembly.Location), "..", "..", "..", ".."));

        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own install folder.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "minolin-" + Guid.NewGuid().ToString("N"));

        /// <summary>
        /// Registry and Calls sit beside dir, not inside it, so MinoLin's pruning and the listings
        /// of dir never see them. Dispose removes them separately.
        /// </summary>
        private string Registry { get { return dir + ".registry"; } }

        private string Calls { get { return dir + ".calls"; } }

        private string In(params string[] parts) { return Path.Combine(new[] { dir }.Concat(parts).ToArray()); }

        public MinoLinTests()
        {
            Directory.CreateDirectory(dir);
            string bin = Path.GetDirectoryName(typeof(MinoLinTests).Assembly.Location);
            // MinoLin runs from this copy, so dir is its install folder, and the two libraries go
            // with it.
            foreach (string file in new[] { "MinoLin.exe", "CoreFrame.dll", "ComHeader.dll" })
            {
                File.Copy(Path.Combine(bin, file), In(file));
            }
            // Every test starts on the notebook model that has profiles; a test calls Machine
            // again to switch.
            Machine("X7PXE5");
        }

        public void Dispose()
        {
            foreach (string path in new[] { dir, Registry })
            {
                if (Directory.Exists(path)) Directory.Delete(path, true);
            }
            // The stub writes the task XML next to the call log, so both are removed.
            foreach (string path in new[] { Calls, Calls + ".task.xml" })
            {
                if (File.Exists(path)) File.Delete(path);
            }
        }

        /// <summary>The registry values Windows keeps for the BIOS model, the processor and two display adapters.</summary>
        private void Machine(string model)
        {
            const string display = "system/currentcontrolset/control/class/{4d36e968-e325-11ce-bfc1-08002be10318}/";
            Value("hardware/description/system/bios", "SystemProductName", model);
            Value("hardware/description/system/centralprocessor/0", "ProcessorNameString", "Intel(R) Core(TM) i7-10870H CPU @ 2.20GHz");
            Value(display + "0000", "DriverDesc", "Intel(R) UHD Graphics");
            Value(display + "0001", "DriverDesc", "NVIDIA GeForce RTX 3070 Laptop GPU");
        }

        private void Value(string key, string name, string value)
        {
            // Each key is a folder holding one values.xml. Writing replaces it, so a key keeps
            // only the last value written, and a later Machine call changes the model in place.
            string path = Path.Combine(Registry, "LocalMachine", key);
            Directory.CreateDirectory(path);
            File.WriteAllText(Path.Combine(path, "values.xml"),
                "<values>\n<value name=\"" + name + "\"\ntype=\"string\">" + value + "</value>\n</values>\n");
        }

        private void Write(string text, params string[] parts)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(In(parts)));
            File.WriteAllText(In(parts), text);
        }

        /// <summary>The shipped tree: this model with this machine's identity and another, and another model.</summary>
        private void ProfileTree()
        {
            Write("mine", "Profiles", "X7PXE5", Identity, "Profile-1.xml");
            Write("index", "Profiles", "X7PXE5", Identity, "index.xml");
            Write("note", "Profiles", "X7PXE5", Identity, "readme.txt");
            Write("other", "Profiles", "X7PXE5", "i5_RTX3060", "Profile-1.xml");
            Write("other model", "Profiles", "P75XD", Identity, "Profile-1.xml");
        }

        private string[] Run(params string[] args)
        {
            // Only the executable path is quoted; the switches are passed as they are.
            var start = new ProcessStartInfo("mono", string.Join(" ", new[] { "\"" + In("MinoLin.exe") + "\"" }.Concat(args)))
            {
                UseShellExecute = false,
                RedirectStandardError = true,
            };
            // ':' is the Unix path separator. The stubs come first so their commands shadow any
            // real ones.
            start.EnvironmentVariables["PATH"] = Path.Combine(Root, "stubs", "os") + ":" + Environment.GetEnvironmentVariable("PATH");
            start.EnvironmentVariables["STUB_CALLS"] = Calls;
            start.EnvironmentVariables["MONO_REGISTRY_PATH"] = Registry;
            using (Process process = Process.Start(start))
            {
                // Stderr is read to the end before waiting so that a full pipe cannot block the
                // child. ReadToEnd returns once the process closes it.
                string error = process.StandardError.ReadToEnd();
                Assert.True(process.WaitForExit(60000), "MinoLin did not exit");
                Assert.True(process.ExitCode == 0, error);
            }
            // The call log is not cleared between runs of one test, so an empty result also means
            // no earlier run logged a call.
            return File.Exists(Calls) ? File.ReadAllLines(Calls) : new string[0];
        }

        /// <summary>A process of this name: a copy of sleep in a folder of the test.</summary>
        private Process StartNamed(string name)
        {
            Directory.CreateDirectory(In("run"));
            // The process takes the file's name, so MinoLin can find it by that name. Sleep 60
            // outlives the 10-second waits, so an exit in time means it was ended.
            File.Copy("/bin/sleep", In("run", name));
            return Process.Start(In("run", name), "60");
        }

        [Fact]
        public void NoSwitch_OrAnUnknownOne_ExitsAtOnceDoingNothing()
        {
            ProfileTree();
            Assert.Empty(Run());
            Assert.Empty(Run("-unknown"));
            Assert.True(Directory.Exists(In("Profiles", "X7PXE5")));
            // An unknown switch must not even create the Profile folder.
            Assert.False(Directory.Exists(In("Profile")));
        }

        [Fact]
        public void Assign_OnANotebookWithProfiles_KeepsOnlyThisMachinesProfiles_Once()
        {
            ProfileTree();
            Write("desktop", "DT", "x.dll");
            Write("", "Gen1.wim");
            Write("", "acpimof.dll");

            string[] calls = Run("-assign");

            // readme.txt is in the kept folder but is not kept; only the two XML files come over.
            Assert.Equal(new[] { "index.xml", "Profile-1.xml" }, Directory.GetFiles(In("Profile")).Select(Path.GetFileName).OrderBy(n => n));
            Assert.Equal("mine", File.ReadAllText(In("Profile", "Profile-1.xml")));
            Assert.False(Directory.Exists(In("Profiles")));
            Assert.False(Directory.Exists(In("DT")));
            Assert.False(File.Exists(In("Gen1.wim")));
            Assert.Contains("Platform=NB", File.ReadAllText(In("Setting.ini")));
            // The expected path uses a backslash as MinoLin writes it, not the host's separator.
            Assert.Equal("mofcomp " + dir + "\\acpimof.dll", Assert.Single(calls));

            // A later run finds the profiles in use and leaves them.
            Write("changed", "Profile", "Profile-1.xml");
            Run("-assign");
            Assert.Equal("changed", File.ReadAllText(In("Profile", "Profile-1.xml")));
        }

        [Fact]
        public void Assign_OnAModelWithoutProfiles_OrNotANotebook_RemovesTheNotebookParts()
        {
            // Both passes share one folder. The first pass removes what it was given, so each pass
            // writes the files again.
            foreach (string model in new[] { "P75XD", "DESKTOP-BOARD" })
            {
                Machine(model);
                Write("other model", "Profiles", "X7PXE5", Identity, "Profile-1.xml");
                Write("icc", "Color", "panel.icm");
                Write("", "OSDwindow.exe");
                Write("", "OSDwindow.exe.config");
                Write("", "NB", "x.dll");
                Write("", "Gen1.wim");

                Assert.Empty(Run("-assign"));

                Assert.False(Directory.Exists(In("Profiles")), model);
                Assert.False(Directory.Exists(In("Color")), model);
                Assert.False(Directory.Exists(In("NB")), model);
                Assert.Empty(Directory.GetFiles(dir, "OSDwindow.*"));
                Assert.False(File.Exists(In("Gen1.wim")));
                Assert.Contains("Platform=DT", File.ReadAllText(In("Setting.ini")));
            }
        }

        [Fact]
        public void Reassign_PrunesTheTreeLikeAssign_OnlyOnANotebook()
        {
            ProfileTree();
            Machine("DESKTOP-BOARD");
            // On a non-notebook model -reassign leaves the whole tree, other models included.
            Run("-reassign");
            Assert.True(Directory.Exists(In("Profiles", "P75XD")));

            Machine("X7PXE5");
            Assert.Empty(Run("-reassign"));
            Assert.Equal(new[] { "index.xml", "Profile-1.xml" }, Directory.GetFiles(In("Profile")).Select(Path.GetFileName).OrderBy(n => n));
            Assert.False(Directory.Exists(In("Profiles")));
            // Unlike -assign, -reassign writes no Setting.ini on either model.
            Assert.False(File.Exists(In("Setting.ini")));
        }

        [Fact]
        public void Agree_PacksTheProfiles_AndRS_PutsThemBack()
        {
            Write("default", "Profile", "Profile-1.xml");
            Run("-agree");
            Assert.True(File.Exists(In("Profile.wim")));

            Write("changed", "Profile", "Profile-1.xml");
            Write("added", "Profile", "Profile-2.xml");
            // -RS restores exactly the packed set: the changed file reverts and the added one is
            // removed.
            Run("-RS");

            Assert.Equal("default", File.ReadAllText(In("Profile", "Profile-1.xml")));
            Assert.False(File.Exists(In("Profile", "Profile-2.xml")));
        }

        [Fact]
        public void K3_EndsGCC_AndBacksUpTheProfiles_ThatAssignRestores()
        {
            Process gcc = StartNamed("GCC");
            Write("mine", "Profile", "Profile-1.xml");

            Run("-K3");

            Assert.True(gcc.WaitForExit(10000));
            Directory.Delete(In("Profile"), true);
            Run("-assign");
            Assert.Equal("mine", File.ReadAllText(In("Profile", "Profile-1.xml")));
            // The backup is used up: -assign deletes it after restoring.
            Assert.False(File.Exists(In("ProfileBackup.wim")));
        }

        [Fact]
        public void K2_EndsTheOSDProgram_AndRemovesItsFiles()
        {
            Process osd = StartNamed("OSDwindow");
            Write("", "OSDwindow.exe");
            Write("", "OSDwindow.exe.config");

            Run("-K2");

            Assert.True(osd.WaitForExit(10000));
            Assert.Empty(Directory.GetFiles(dir, "OSDwindow.*"));
            // Only the OSDwindow files go; MinoLin's own executable in the same folder stays.
            Assert.True(File.Exists(In("MinoLin.exe")));
        }

        [Fact]
        public void FileRemove_RemovesTheProfiles_OnlyOnANotebook()
        {
            ProfileTree();
            Write("mine", "Profile", "Profile-1.xml");
            Machine("DESKTOP-BOARD");
            Run("-fileremove");
            Assert.True(Directory.Exists(In("Profile")) && Directory.Exists(In("Profiles")));

            Machine("X7PXE5");
            Run("-fileremove");
            Assert.False(Directory.Exists(In("Profile")) || Directory.Exists(In("Profiles")));
        }

        [Fact]
        public void ATSK_CreatesTheTaskFromTheXml_ThenDeletesIt()
        {
            Write("<Task />", "GCCTSK.xml");

            string call = Assert.Single(Run("-ATSK"));

            Assert.Equal("schtasks /create /xml " + dir + "\\GCCTSK.xml /tn GCC", call);
            // The stub keeps a copy of the XML it was given, because MinoLin deletes the original
            // after the call.
            Assert.Equal("<Task />", File.ReadAllText(Calls + ".task.xml"));
            Assert.False(File.Exists(In("GCCTSK.xml")));
        }

        [Fact]
        public void Work_RegistersTheMof_ThenRestarts()
        {
            Write("", "acpimof.dll");

            // Order matters: the MOF is registered before the restart is requested.
            Assert.Equal(new[] { "mofcomp " + dir + "\\acpimof.dll", "shutdown.exe -r -t 0" }, Run("-work"));
        }
    }
}
