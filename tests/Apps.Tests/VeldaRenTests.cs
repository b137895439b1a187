using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using ICSharpCode.SharpZipLib.Zip;
using Microsoft.Win32;
using VeldaRen;
using Xunit;

namespace Apps.Tests
{
    /// <summary>019: the utility library's jobs (the WPF ones compile only), with the kernel32 INI stand-in,
    /// Debian's 7z behind 7z.exe, the WinRAR stand-in script and a local HTTP server on 127.0.0.1.</summary>
    public class VeldaRenTests
    {
        private static string NewFolder()
        {
            string path = Path.Combine(Path.GetTempPath(), "veldaren-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(path);
            return path;
        }

        /// <summary>data/x.txt and data/sub/y.txt under a new folder; returns the path of data.</summary>
        private static string MakeData()
        {
            string data = Path.Combine(NewFolder(), "data");
            Directory.CreateDirectory(Path.Combine(data, "sub"));
            File.WriteAllText(Path.Combine(data, "x.txt"), "x content");
            File.WriteAllText(Path.Combine(data, "sub", "y.txt"), "y content");
            return data;
        }

        private static void AssertData(string folder)
        {
            Assert.Equal("x content", File.ReadAllText(Path.Combine(folder, "x.txt")));
            Assert.Equal("y content", File.ReadAllText(Path.Combine(folder, "sub", "y.txt")));
        }

        /// <summary>
        /// Walks up from the test's folder to the first one containing "stubs" and throws if none
        /// is found.
        /// </summary>
        private static string RepositoryPath(string relative)
        {
            for (var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); dir != null; dir = dir.Parent)
            {
                if (Directory.Exists(Path.Combine(dir.FullName, "stubs")))
                {
                    return Path.Combine(dir.FullName, relative);
                }
            }
            throw new DirectoryNotFoundException("stubs");
        }

        [Fact]
        public void ByteUtil_SplitsTheLowFourBytes()
        {
            // The low four bytes are AA 44 33 22. The 11 and 99 above them are not returned.
            const ulong value = 0x9911223344AA;
            Assert.Equal(new byte[] { 0xAA, 0x44, 0x33, 0x22 },
                new[] { ByteUtil.LowByte(value), ByteUtil.MiddByte(value), ByteUtil.HighByte(value), ByteUtil.TopByte(value) });
        }

        [Fact]
        public void CloneAndJson_CopyThroughJson_AndFailSoftly()
        {
            var source = new ProfileList { Profiles = new List<string> { "a", "b" }, Select = 1 };
            ProfileList clone = CloneUtil.DeepClone(source);
            // A different list instance with equal items proves the copy is deep.
            Assert.NotSame(source.Profiles, clone.Profiles);
            Assert.Equal(source.Profiles, clone.Profiles);
            Assert.Equal(1, clone.Select);

            string json = JsonCvtUtil.SerializeObject(source);
            Assert.Equal("{\"Profiles\":[\"a\",\"b\"],\"Select\":1}", json);
            Assert.Equal(source.Profiles, JsonCvtUtil.DeserializeObject<ProfileList>(json).Profiles);
            // Bad JSON gives the type's default: null for a class and 0 for int.
            Assert.Null(JsonCvtUtil.DeserializeObject<ProfileList>("{not json"));
            Assert.Equal(0, JsonCvtUtil.DeserializeObject<int>("x"));
        }

        [Fact]
        public void CvtUtil_ConvertsOrFallsBack()
        {
            Assert.Equal(42, CvtUtil.ToInt32("42"));
            Assert.Equal(0, CvtUtil.ToInt32("4x"));
            // 40000 does not fit in a short, so the fallback 0 is returned.
            Assert.Equal((short)0, CvtUtil.ToInt16("40000"));
            Assert.Equal(5000000000L, CvtUtil.ToInt64((object)"5000000000"));
            Assert.Equal(0.0, CvtUtil.ToDouble((object)null));
            Assert.True(CvtUtil.ToBoolean("True"));
            Assert.True(CvtUtil.ToBoolean("y"));
            Assert.False(CvtUtil.ToBoolean("no"));
            Assert.Equal("Y", CvtUtil.ToYesNo(true));
            Assert.Equal("0", CvtUtil.ToOneZero(false));
            // Keeps the first 3 characters and appends "...".
            Assert.Equal("abc...", CvtUtil.ToShortString("abcdef", 3));
            Assert.Equal("2024-02-29", CvtUtil.ToDateString("2024-02-29 10:00"));
            Assert.Equal("", CvtUtil.ToDateString("not a date"));
            // This date is reported as not valid.
            Assert.False(CvtUtil.IsDateValid((object)"1900-06-01"));
        }

        [Fact]
        public void CvtUtil_JoinsAndSplits()
        {
            Assert.Equal("a;b;c", CvtUtil.FormatStringWithSemicolon(new[] { "a", "b", "c" }));
            Assert.Equal("abc", CvtUtil.FormatStringWithSeparator(new[] { "a", "b", "c" }, null));
            Assert.Equal("", CvtUtil.FormatStringWithComma(new string[0]));
            Assert.Equal(new[] { "a", "", "b", "" }, CvtUtil.SplitStringWithSeparator("a::::b::", "::"));
            Assert.Equal(new[] { "a,b" }, CvtUtil.Split("a,b", ""));
            Assert.Equal(new[] { "" }, CvtUtil.Split(null, ","));
            Assert.Equal(new[] { "1", "2" }, CvtUtil.SplitStringWithComma("1,2"));
        }

        [Fact]
        public void CvtUtil_ChecksNumbersWithThousandsSeparators()
        {
            foreach (string yes in new[] { "0", "-12.5", "1,234,567.89", " 0.5 " })
            {
                Assert.True(CvtUtil.IsNumeric(yes), yes);
            }
            // After the first group every group needs exactly three digits. A leading zero is
            // refused except for "0" itself, and exponents are refused.
            foreach (string no in new[] { "", "01", "1,23", "1234,567", "1,234.5,6", "1e3" })
            {
                Assert.False(CvtUtil.IsNumeric(no), no);
            }
            Assert.True(CvtUtil.IsInteger("-1,000"));
            Assert.False(CvtUtil.IsInteger("1.0"));
            Assert.False(CvtUtil.IsInteger("007"));
        }

        [Fact]
        public void CvtUtil_CountsWeeksFromSunday()
        {
            // 2023-01-01 is a Sunday, so Saturday the 7th ends week 1 and the 8th starts week 2.
            Assert.Equal(1, CvtUtil.GetWeek("2023-01-07", CalendarWeekRule.FirstDay));
            Assert.Equal(2, CvtUtil.GetWeek("2023-01-08", CalendarWeekRule.FirstDay));
            // 2022-01-01 is a Saturday. With FirstDay it is week 1 on its own, which puts Dec 31
            // in week 53. With FirstFullWeek, week 1 starts on Jan 2 and Dec 31 falls in week 52.
            Assert.Equal(53, CvtUtil.GetWeek("2022-12-31", CalendarWeekRule.FirstDay));
            Assert.Equal(52, CvtUtil.GetWeek("2022-12-31", CalendarWeekRule.FirstFullWeek));

            // 2021-01-01 is a Friday: week 1 is Jan 1-2, week 2 starts on Sunday Jan 3, the last week ends on Dec 31.
            Assert.True(CvtUtil.GetDaysOfWeeks(2021, 1, out DateTime first, out DateTime last));
            Assert.Equal(new DateTime(2021, 1, 1), first);
            Assert.Equal(new DateTime(2021, 1, 2), last);
            Assert.True(CvtUtil.GetDaysOfWeeks(2021, 2, out first, out last));
            Assert.Equal(new DateTime(2021, 1, 3), first);
            Assert.Equal(new DateTime(2021, 1, 9), last);
            Assert.True(CvtUtil.GetDaysOfWeeks(2021, 53, out first, out last));
            Assert.Equal(new DateTime(2021, 12, 26), first);
            // The last week's end is the final millisecond of Dec 31. The other week ends shown
            // are at midnight.
            Assert.Equal(new DateTime(2021, 12, 31, 23, 59, 59, 999), last);
            Assert.False(CvtUtil.GetDaysOfWeeks(2021, 54, out first, out last));
            Assert.False(CvtUtil.GetDaysOfWeeks(1600, 1, out first, out last));
        }

        [Fact]
        public void DESEncrypt_RoundTripsWithTheKeyAsIV_AndABadKeyFails()
        {
            // The same text under DES-CBC with key = IV = "12345678" as openssl computes it.
            Assert.Equal("sxqYZRqwq+Q=", DESEncrypt.Encrypt("hello", "12345678"));
            string secret = DESEncrypt.Encrypt("a longer text, more blocks", "k3y-k3y!");
            Assert.Equal("a longer text, more blocks", DESEncrypt.Decrypt(secret, "k3y-k3y!"));

            // The key must be 8 characters; 5 or 7 makes both directions throw.
            Assert.ThrowsAny<Exception>(() => DESEncrypt.Encrypt("hello", "short"));
            Assert.ThrowsAny<Exception>(() => DESEncrypt.Decrypt(secret, "1234567"));
        }

        [Fact]
        public void ExecUtil_Action_StartsTheProgram()
        {
            Process process = ExecUtil.Action("/bin/echo", "started");
            Assert.Equal("started", process.StandardOutput.ReadToEnd().Trim());
            process.WaitForExit();
            // A program that cannot start gives null, not an exception.
            Assert.Null(ExecUtil.Action("/no/such/program", ""));
        }

        [Fact]
        public void ExecUtil_ActionWithReturn_CapturesLongOutput_AndRejectsErrorOutput()
        {
            // 100000 lines is more than a pipe holds, so the whole output must be read while the
            // program runs.
            string output = ExecUtil.ActionWithReturn("seq", "1 100000");
            string[] lines = output.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
            Assert.Equal(100000, lines.Length);
            Assert.Equal("100000", lines.Last());

            // Any text on error output makes the result empty, even when there is standard output.
            Assert.Equal("", ExecUtil.ActionWithReturn("/bin/sh", "-c \"echo out; echo err >&2\""));
            Assert.Null(ExecUtil.ActionWithReturn("/no/such/program", ""));
        }

        [Fact]
        public void IniUtil_WritesAndReadsTypedValuesInARealFile()
        {
            string path = Path.Combine(NewFolder(), "settings.ini");
            var ini = new IniUtil(path);
            ini.Write("General", "Name", "Velda");
            ini.Write("General", "Count", 42);
            ini.Write("General", "On", true);
            ini.Write("General", "Big", ulong.MaxValue);
            ini.Write("Sectn008", "KeyKeyK0", "eight");
            // Writing an existing key replaces its line rather than adding a second one.
            ini.Write("General", "Count", 43);

            Assert.Contains("KeyKeyK0=eight", File.ReadAllLines(path));
            Assert.Contains("Count=43", File.ReadAllLines(path));
            // A fresh IniUtil reads the value back, so it came from the file itself.
            Assert.Equal("Velda", new IniUtil(path).Read("General", "Name"));
            Assert.Equal("eight", ini.Read("Sectn008", "KeyKeyK0"));
            int count = 0;
            bool on = false;
            ulong big = 0;
            Assert.True(ini.Read("General", "Count", ref count));
            Assert.True(ini.Read("General", "On", ref on));
            Assert.True(ini.Read("General", "Big", ref big));
            Assert.Equal(43, count);
            Assert.True(on);
            Assert.Equal(ulong.MaxValue, big);
        }

        [Fact]
        public void IniUtil_MissingKeyGivesTheEmptyDefault_AndTypedReadsFail()
        {
            string path = Path.Combine(NewFolder(), "settings.ini");
            var ini = new IniUtil(path);
            ini.Write("General", "Text", "abc");

            Assert.Equal("", ini.Read("General", "Missing"));
            Assert.Equal("", ini.Read("Nowhere", "Text"));
            Assert.Equal("", new IniUtil(path + ".absent").Read("General", "Text"));
            int number = 7;
            Assert.False(ini.Read("General", "Text", ref number));
            // A failed Int32 read sets the ref to 0.
            Assert.Equal(0, number);
            Assert.Contains("Int32", ini._sLastError);
            var kept = new DateTime(2020, 1, 1);
            Assert.False(ini.Read("General", "Missing", ref kept));
            // A failed DateTime read leaves the ref as it was.
            Assert.Equal(new DateTime(2020, 1, 1), kept);
        }

        [Fact]
        public void ProfileUtil_KeepsObjectsAndProfileListsAsJsonFiles()
        {
            string root = NewFolder() + Path.DirectorySeparatorChar;
            var profiles = new ProfileUtil(root, "Fan");
            Assert.True(profiles.Set(new ProfileList { Profiles = new List<string> { "x" }, Select = 0 }, "Fan 1", false));
            // A profile is stored as root + name + ".dat".
            Assert.True(File.Exists(root + "Fan 1.dat"));
            Assert.Equal("x", profiles.Get<ProfileList>("Fan 1", false).Profiles.Single());
            Assert.Null(profiles.Get<ProfileList>("Fan 9", false));

            // Before any list is saved, the list is made from the profile files already present.
            Assert.Equal(new[] { "Fan 1" }, profiles.ListProfile("Cooler").Profiles);
            Assert.Equal("Fan 2", profiles.NewProfile("Cooler"));
            Assert.True(profiles.UpdateProfileList(new List<string> { "Fan 1", "Fan 2" }, 1, "Cooler"));
            // A new ProfileUtil over the same root sees the saved list. The next free number is
            // then 3.
            Assert.Equal("Fan 3", new ProfileUtil(root, "Fan").NewProfile("Cooler"));
            Assert.Equal(1, profiles.ListProfile("Cooler").Select);

            Assert.True(profiles.ReNameProfile("Fan 1", "Quiet"));
            Assert.False(File.Exists(root + "Fan 1.dat"));
            Assert.NotNull(profiles.Get<ProfileList>("Quiet", false));
            // Renaming again fails because the source file is gone.
            Assert.False(profiles.ReNameProfile("Fan 1", "Quiet"));

            ProfileList left = profiles.Remove("Cooler", "Fan 2");
            Assert.Equal(new[] { "Fan 1" }, left.Profiles);
            Assert.Equal(0, left.Select);
            Assert.True(profiles.UpdateProfileList(left.Profiles, left.Select, "Cooler"));
            // Removing the last profile gives null.
            Assert.Null(profiles.Remove("Cooler", "Fan 1"));
        }

        [Fact]
        public void ProfileUtil_RemovingAProfileBeforeTheSelectedOne_KeepsItSelected()
        {
            var profiles = new ProfileUtil(NewFolder() + Path.DirectorySeparatorChar, "Fan");
            Assert.True(profiles.UpdateProfileList(new List<string> { "Fan 1", "Fan 2", "Fan 3" }, 1, "Cooler"));
            // The selected profile "Fan 2" moves from index 1 to 0, so Select follows it to 0.
            ProfileList left = profiles.Remove("Cooler", "Fan 1");
            Assert.Equal(new[] { "Fan 2", "Fan 3" }, left.Profiles);
            Assert.Equal(0, left.Select);
        }

        [Fact]
        public void RegexUtil_MatchesCountsReplacesAndKeeps_AndABadPatternFailsSoftly()
        {
            Assert.True(RegexUtil.IsMatch("me@example.com", RegexUtil.RegStr.Email));
            Assert.False(RegexUtil.IsMatch("me@", RegexUtil.RegStr.Email));
            // IsMatch ignores case. Matches with RegexOptions.None does not, as the next line
            // shows.
            Assert.True(RegexUtil.IsMatch("ABC", "abc"));
            Assert.Equal(2, RegexUtil.GetRegStrCount("ip 10.0.0.1 and 192.168.1.20", RegexUtil.RegStr.IP));
            Assert.Equal("a-b-", RegexUtil.ReplaceRegStr("aXbx", "x", "-"));
            Assert.Equal("122", RegexUtil.RemoveNonRegStr("a1b22", @"\d+"));
            Assert.Empty(RegexUtil.Matches("ABC", "abc", System.Text.RegularExpressions.RegexOptions.None));

            // An invalid pattern never throws: null, false, 0, or the input unchanged.
            Assert.Null(RegexUtil.Matches("x", "("));
            Assert.False(RegexUtil.IsMatch("x", "("));
            Assert.Equal(0, RegexUtil.GetRegStrCount("x", "("));
            Assert.Equal("x(", RegexUtil.ReplaceRegStr("x(", "(", "y"));
            Assert.Equal("x(", RegexUtil.RemoveNonRegStr("x(", "("));
        }

        [Fact]
        public void ServiceUtil_WithoutAServiceManager_ReportsNoServiceAndReturns()
        {
            var services = new ServiceUtil();
            // Where no service manager answers, every call must return without throwing.
            Assert.False(services.IsExsit("cron"));
            services.Run("no-such-service");
            services.Stop("no-such-service");
            services.Restart("no-such-service");
        }

        [Fact]
        public void StringUtil_ReadsCStringsFromCharBuffers()
        {
            char[] buffer = "ab\0c".ToCharArray();
            Assert.Equal("ab", StringUtil.GetString(buffer, 4));
            // Without a \0 inside the given length, the result is empty.
            Assert.Equal("", StringUtil.GetString("abc".ToCharArray(), 4));
            Assert.Equal("", StringUtil.GetString(null, 4));

            char[] slots = "one\0two\0six\0".ToCharArray();
            Assert.Equal("two", StringUtil.GetString(slots, 4, 1));
            // Slots are 4 characters wide. The fourth slot lies past the 12 characters and comes
            // back empty.
            Assert.Equal(new[] { "one", "two", "six", "" }, StringUtil.GetStringArray(slots, 4, 4));
            Assert.Empty(StringUtil.GetStringArray(slots, 4, -1));
        }

        [Fact]
        public void ZipUtil_ZipsAndUnzipsFoldersAndFiles()
        {
            string data = MakeData();
            string target = NewFolder();
            string zip = Path.Combine(target, "data.zip");
            // Zipping a folder keeps its name as the top entry, so it unpacks to out/data.
            Assert.True(ZipUtil.ZipFile(data, zip));
            Assert.True(ZipUtil.UnZipFile(zip, Path.Combine(target, "out")));
            AssertData(Path.Combine(target, "out", "data"));

            string files = Path.Combine(target, "files.zip");
            // Files given one by one are stored without their folders, so y.txt unpacks at the
            // top.
            Assert.True(ZipUtil.ZipFile(new[] { Path.Combine(data, "x.txt"), Path.Combine(data, "sub", "y.txt") }, files));
            Assert.True(ZipUtil.UnZipFile(files, Path.Combine(target, "flat")));
            Assert.Equal("y content", File.ReadAllText(Path.Combine(target, "flat", "y.txt")));
        }

        [Fact]
        public void ZipUtil_UnzipsAnArchiveWithoutFolderEntries()
        {
            string zip = Path.Combine(NewFolder(), "plain.zip");
            using (var stream = new ZipOutputStream(File.Create(zip)))
            {
                foreach (string name in new[] { "x.txt", "sub/y.txt" })
                {
                    // Index Length - 5 is the letter before ".txt": 'x' in "x.txt" and 'y' in
                    // "sub/y.txt".
                    byte[] bytes = Encoding.UTF8.GetBytes(name[name.Length - 5] + " content");
                    stream.PutNextEntry(new ZipEntry("data/" + name));
                    stream.Write(bytes, 0, bytes.Length);
                }
            }
            string target = NewFolder();
            Assert.True(ZipUtil.UnZipFile(zip, target));
            AssertData(Path.Combine(target, "data"));
        }

        [Fact]
        public void ZipUtil_RefusesMissingInputsUnknownFormatsAndPathsOutsideTheTarget()
        {
            string folder = NewFolder();
            Assert.False(ZipUtil.ZipFile(new[] { Path.Combine(folder, "none.txt") }, Path.Combine(folder, "a.zip")));
            // A failed zip must not leave a partial archive behind.
            Assert.False(File.Exists(Path.Combine(folder, "a.zip")));
            Assert.False(ZipUtil.ZipFile(folder, Path.Combine(folder, "a.tar")));
            Assert.Equal("不支持文件格式", ZipUtil.sLastError);
            Assert.False(ZipUtil.UnZipFile(Path.Combine(folder, "none.zip"), folder));

            string evil = Path.Combine(folder, "evil.zip");
            using (var stream = new ZipOutputStream(File.Create(evil)))
            {
                // An entry naming ../ would land above the target folder, so the whole unzip must
                // fail and write nothing there.
                stream.PutNextEntry(new ZipEntry("../escaped.txt"));
                stream.Write(new byte[] { 1 }, 0, 1);
            }
            Assert.False(ZipUtil.UnZipFile(evil, Path.Combine(folder, "out")));
            Assert.False(File.Exists(Path.Combine(folder, "escaped.txt")));
        }

        [Fact]
        public void ZipUtil_7z_PacksAndUnpacksThrough7zBesideTheAssembly()
        {
            string data = MakeData();
            string target = NewFolder();
            string archive = Path.Combine(target, "data.7z");
            Assert.True(ZipUtil.ZipFile(data, archive));
            Assert.True(ZipUtil.UnZipFile(archive, Path.Combine(target, "out")));
            AssertData(Path.Combine(target, "out", "data"));

            string files = Path.Combine(target, "files.7z");
            // The blank entry is skipped rather than failing the archive.
            Assert.True(ZipUtil.ZipFile(new[] { Path.Combine(data, "x.txt"), " " }, files));
            Assert.True(ZipUtil.UnZipFile(files, Path.Combine(target, "flat")));
            Assert.Equal("x content", File.ReadAllText(Path.Combine(target, "flat", "x.txt")));

            string book = Path.Combine(target, "book.xlsx");
            // An .xlsx holding 7z data goes the 7z way, so the extension alone decides the tool.
            File.Copy(files, book);
            Assert.True(ZipUtil.UnZipFile(book, Path.Combine(target, "book")));
            Assert.True(File.Exists(Path.Combine(target, "book", "x.txt")));
            Assert.False(ZipUtil.ZipFile(new[] { Path.Combine(target, "none") }, files));
        }

        [Fact]
        public void ZipUtil_7z_ADamagedArchiveFailsToUnpack()
        {
            string folder = NewFolder();
            string archive = Path.Combine(folder, "damaged.7z");
            File.WriteAllText(archive, "not an archive");
            Assert.False(ZipUtil.UnZipFile(archive, Path.Combine(folder, "out")));
            Assert.Equal("解壓程序退出碼：2", ZipUtil.sLastError);
        }

        [Fact]
        public void ZipUtil_Rar_RunsTheProgramTheWinRarKeyNames()
        {
            string registry = NewFolder();
            // Mono keeps the registry in files under this folder, so the keys made here stay in a
            // temp folder.
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", registry);
            string data = MakeData();
            string target = NewFolder();
            string archive = Path.Combine(target, "data.rar");
            Assert.False(ZipUtil.ZipFile(data, archive));   // no WinRAR registered

            string winrar = RepositoryPath(Path.Combine("stubs", "WinRAR", "WinRAR"));
            using (RegistryKey key = Registry.ClassesRoot.CreateSubKey("WinRAR\\shell\\open\\command"))
            {
                // The program is taken from the quoted first part of the open command.
                key.SetValue("", "\"" + winrar + "\" \"%1\"");
            }
            try
            {
                Assert.True(ZipUtil.ZipFile(data, archive));
                Assert.True(ZipUtil.UnZipFile(archive, Path.Combine(target, "out")));
                AssertData(Path.Combine(target, "out", "data"));

                string files = Path.Combine(target, "files.rar");
                Assert.True(ZipUtil.ZipFile(new[] { Path.Combine(data, "x.txt"), Path.Combine(data, "sub", "y.txt") }, files));
                Assert.True(ZipUtil.UnZipFile(files, Path.Combine(target, "flat")));
                Assert.Equal("y content", File.ReadAllText(Path.Combine(target, "flat", "y.txt")));
                Assert.False(ZipUtil.ZipFile(Path.Combine(target, "none"), archive));
            }
            finally
            {
                // Removing the key puts back the state in which no WinRAR is registered.
                Registry.ClassesRoot.DeleteSubKeyTree("WinRAR");
            }
        }

        private sealed class Server : IDisposable
        {
            private const string Script = @"
import http.server, ssl, sys
class Handler(http.server.SimpleHTTPRequestHandler):
    def do_POST(self):
        body = self.rfile.read(int(self.headers.get('Content-Length', 0)))
        reply = (self.headers.get('Content-Type', '') + '\n').encode() + body
        self.send_response(200)
        self.send_header('Content-Type', 'text/plain; charset=utf-8')
        self.send_header('Content-Length', str(len(reply)))
        self.end_headers()
        self.wfile.write(reply)
server = http.server.ThreadingHTTPServer(('127.0.0.1', int(sys.argv[1])), Handler)
if len(sys.argv) > 2:
    context = ssl.SSLContext(ssl.PROTOCOL_TLS_SERVER)
    context.load_cert_chain(sys.argv[2], sys.argv[3])
    server.socket = context.wrap_socket(server.socket, server_side=True)
server.serve_forever()
";
            private readonly Process _process;
            public readonly string Folder = NewFolder();
            public readonly string Url;

            /// <summary>python3's http.server over a temp folder on 127.0.0.1 (files for GET, POST echoes its
            /// content type and body); with https, under a self-signed certificate made by openssl.</summary>
            public Server(bool https = false)
            {
                // Port 0 lets the system pick a free port. It is released so python3 can bind it.
                var listener = new TcpListener(IPAddress.Loopback, 0);
                listener.Start();
                int port = ((IPEndPoint)listener.LocalEndpoint).Port;
                listener.Stop();
                File.WriteAllText(Path.Combine(Folder, "server.py"), Script);
                string args = "server.py " + port;
                if (https)
                {
                    Process.Start(new ProcessStartInfo("openssl", "req -x509 -newkey rsa:2048 -nodes -days 1 -subj /CN=localhost -keyout key.pem -out cert.pem")
                    { WorkingDirectory = Folder, UseShellExecute = false, RedirectStandardError = true }).WaitForExit();
                    args += " cert.pem key.pem";
                }
                _process = Process.Start(new ProcessStartInfo("python3", args)
                { WorkingDirectory = Folder, UseShellExecute = false, RedirectStandardError = true });
                // Error output is drained so the server never blocks on a full pipe.
                _process.ErrorDataReceived += (s, e) => { };
                _process.BeginErrorReadLine();
                Url = (https ? "https" : "http") + "://127.0.0.1:" + port + "/";
                // Waits up to 100 × 100 ms = 10 s for the server to accept a connection.
                for (int i = 0; i < 100; i++)
                {
                    try
                    {
                        using (var client = new TcpClient("127.0.0.1", port)) { return; }
                    }
                    catch (SocketException) { Thread.Sleep(100); }
                }
                throw new TimeoutException("no local HTTP server");
            }

            public void Dispose()
            {
                _process.Kill();
                _process.WaitForExit();
            }
        }

        [Fact]
        public void HttpUtil_GetsAndPostsAgainstALocalServer()
        {
            using (var server = new Server())
            {
                File.WriteAllText(Path.Combine(server.Folder, "page.txt"), "served text");
                var http = new HttpUtil();
                var query = new List<KeyValuePair<string, string>> { new KeyValuePair<string, string>("q", "a b") };
                var headers = new List<KeyValuePair<string, string>> { new KeyValuePair<string, string>("X-Test", "1") };
                Assert.Equal("served text", http.DoGet(server.Url + "page.txt", query, headers));

                var form = new List<KeyValuePair<string, string>>
                {
                    new KeyValuePair<string, string>("name", "中 文&"), new KeyValuePair<string, string>("", "dropped"),
                    new KeyValuePair<string, string>("n", "1")
                };
                Assert.Equal("application/x-www-form-urlencoded;charset=utf-8\nname=%e4%b8%ad+%e6%96%87%26&n=1",
                    http.DoPost(server.Url, form));
                // With no content type given, JSON is sent.
                Assert.Equal("application/json;charset=utf-8\n{\"a\":1}", http.DoPost(server.Url, "{\"a\":1}", null, null));

                // An HTTP error gives an empty string, and the status goes to the last error.
                Assert.Equal("", http.DoGet(server.Url + "missing.txt", null));
                Assert.Contains("404", http.GetLastError());
            }
        }

        [Fact]
        public void HttpUtil_DownloadsAndSizesFiles_AndFailsWithoutAServer()
        {
            string saved = Path.Combine(NewFolder(), "saved.bin");
            byte[] content = Enumerable.Range(0, 5000).Select(i => (byte)i).ToArray();
            string url;
            using (var server = new Server())
            {
                url = server.Url;
                File.WriteAllBytes(Path.Combine(server.Folder, "file.bin"), content);
                var http = new HttpUtil();
                Assert.Equal(5000, http.GetFileSize(url + "file.bin"));
                Assert.True(http.Download(url + "file.bin", saved));
                Assert.Equal(content, File.ReadAllBytes(saved));
            }
            var offline = new HttpUtil();
            // Bounds each call to 2 s now that nothing listens on the port.
            offline.SetTimeout(2000);
            Assert.Equal(0, offline.GetFileSize(url + "file.bin"));
            Assert.False(offline.Download(url + "file.bin", saved + "2"));
            Assert.Equal("", offline.DoGet(url + "file.bin", null));
            Assert.NotEqual("", offline.GetLastError());
        }

        [Fact]
        public void HttpUtil_IgnoresTheCertificateWhileTheSettingIsOn()
        {
            using (var server = new Server(https: true))
            {
                File.WriteAllText(Path.Combine(server.Folder, "page.txt"), "secure text");
                try
                {
                    // A default HttpUtil accepts the self-signed certificate.
                    Assert.Equal("secure text", new HttpUtil().DoGet(server.Url + "page.txt", null));
                }
                finally
                {
                    // The callback is process-wide, so it is cleared before other requests run.
                    ServicePointManager.ServerCertificateValidationCallback = null;
                }
                var checking = new HttpUtil();
                checking.SetIgnoreSSLCheck(false);
                // With the check on, the self-signed certificate is refused and the call gives an
                // empty string.
                Assert.Equal("", checking.DoGet(server.Url + "page.txt", null));
            }
        }

        [Fact]
        public void HttpUtil_BuildsRequestUrls()
        {
            var http = new HttpUtil();
            var parameters = new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string, string>("a", "1"), new KeyValuePair<string, string>("b", "x/y")
            };
            Assert.Equal("http://h/p?a=1&b=x%2fy", http.BuildRequestUrl("http://h/p", parameters));
            // An existing query is extended with &. A trailing ? gets no second one, and / in a
            // value becomes %2f.
            Assert.Equal("http://h/p?z=0&a=1&b=x%2fy", http.BuildRequestUrl("http://h/p?z=0", parameters));
            Assert.Equal("http://h/p?a=1&b=x%2fy", http.BuildRequestUrl("http://h/p?", parameters));
            // An empty name is dropped, and names go in without =.
            Assert.Equal("http://h/p?c&d", http.BuildRequestUrl("http://h/p", "c", "", "d"));
            Assert.Equal("http://h/p", http.BuildRequestUrl("http://h/p", new List<KeyValuePair<string, string>>()));
        }
    }
}
