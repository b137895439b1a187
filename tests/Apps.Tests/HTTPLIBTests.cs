using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using HTTP_LIB;
using Xunit;

namespace Apps.Tests
{
    /// <summary>A static file server on 127.0.0.1 over a temp folder, for the HTTP_LIB tests.</summary>
    public sealed class LocalFileServer : IDisposable
    {
        private readonly Process m_server;

        public string Root { get; }

        public string Url { get; }

        public LocalFileServer()
        {
            Root = Path.Combine(Path.GetTempPath(), "httplib-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(Root, "LiveUpdate4"));
            // This text is 21 bytes, the size the header test expects.
            File.WriteAllText(Path.Combine(Root, "LiveUpdate4", "ver2.ini"), "[Info]\npath=22090102\n");
            // Port 0 lets the system pick a free port. The listener is stopped so the server can
            // bind that port, which leaves a short gap in which another process could take it.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            // Needs python3 on the PATH.
            m_server = Process.Start(new ProcessStartInfo("python3", "-m http.server --bind 127.0.0.1 " + port + " --directory " + Root)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            });
            // Redirected output is drained so the server never blocks on a full pipe.
            m_server.OutputDataReceived += (s, e) => { };
            m_server.ErrorDataReceived += (s, e) => { };
            m_server.BeginOutputReadLine();
            m_server.BeginErrorReadLine();
            Url = "http://127.0.0.1:" + port + "/";
            // Polls up to 100 times, 100 ms apart (about 10 s), until the port accepts a
            // connection; if it never does, the constructor still returns and the tests fail
            // later.
            for (int i = 0; i < 100; i++)
            {
                try
                {
                    using (var client = new TcpClient("127.0.0.1", port))
                    {
                        return;
                    }
                }
                catch (SocketException)
                {
                    Thread.Sleep(100);
                }
            }
        }

        public void Dispose()
        {
            if (!m_server.HasExited)
            {
                m_server.Kill();
            }
            // Waiting for exit before the recursive delete keeps the server off the folder being
            // removed.
            m_server.WaitForExit();
            Directory.Delete(Root, true);
        }
    }

    /// <summary>HTTP_LIB: files and headers from the local server, and the failure results.</summary>
    public class HTTPLIBTests : IClassFixture<LocalFileServer>
    {
        private readonly LocalFileServer m_server;

        public HTTPLIBTests(LocalFileServer server)
        {
            m_server = server;
        }

        [Fact]
        public void GetFile_WritesTheFileUnderANewFolder_AndAMissingFileGivesZero()
        {
            // Neither out nor LIB exists yet; the call creates them.
            string target = Path.Combine(m_server.Root, "out", "LIB", "BIOS.ini");

            Assert.NotEqual(0, HTTP_DL_LIB.Get_File_By_HTTP_Request_2(m_server.Url + "LiveUpdate4/ver2.ini", target));
            Assert.Equal("[Info]\npath=22090102\n", File.ReadAllText(target));

            string missing = Path.Combine(m_server.Root, "out", "missing.ini");
            Assert.Equal(0, HTTP_DL_LIB.Get_File_By_HTTP_Request_2(m_server.Url + "LiveUpdate4/missing.ini", missing));
            Assert.False(File.Exists(missing));
            // Nothing listens on port 1 of the loopback, so the connection itself fails and the
            // result is also 0.
            Assert.Equal(0, HTTP_DL_LIB.Get_File_By_HTTP_Request_2("http://127.0.0.1:1/ver2.ini", missing));
        }

        [Fact]
        public void GetHeader_GivesTheSizeAndHeaders_AndZeroForAMissingFile()
        {
            HTTP_DL_LIB.Get_File_Header_VIA_HTTP(m_server.Url + "LiveUpdate4/ver2.ini", out int code, out string header);
            // For a found file the code is its size: 21 bytes.
            Assert.Equal(21, code);
            Assert.Contains("Content-Length: 21", header);

            HTTP_DL_LIB.Get_File_Header_VIA_HTTP(m_server.Url + "LiveUpdate4/BIOS.F9", out code, out header);
            Assert.Equal(0, code);
            Assert.Equal(string.Empty, header);
        }

        [Fact]
        public void ServerAddress_ComesFromTheSetting()
        {
            string before = Environment.GetEnvironmentVariable(Download_Lib_Class.DL_SERVER_ADDR_SETTING);
            try
            {
                Environment.SetEnvironmentVariable(Download_Lib_Class.DL_SERVER_ADDR_SETTING, m_server.Url + "LiveUpdate4/");
                string target = Path.Combine(m_server.Root, "out", "Drvdata.ini");

                Assert.NotEqual(0, HTTP_DL_LIB.Get_File_By_HTTP_Request_2(Download_Lib_Class.Get_DL_Server_Addr() + "ver2.ini", target));
                Assert.True(File.Exists(target));
            }
            finally
            {
                // before may be null, and setting null removes the variable again.
                Environment.SetEnvironmentVariable(Download_Lib_Class.DL_SERVER_ADDR_SETTING, before);
            }
        }
    }
}
