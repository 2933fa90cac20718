using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using Newtonsoft.Json.Linq;
using Xunit;

namespace JalriRen.Tests
{
    /// <summary>
    /// Runs the launcher server stand-in (stubs/LauncherServer) with its certificate and received-call records in a
    /// folder of its own, and makes Mono trust that certificate.
    /// </summary>
    public sealed class LauncherServerFixture : IDisposable
    {
        private static readonly string Dll = typeof(LauncherServerFixture).Assembly
            .GetCustomAttributes<AssemblyMetadataAttribute>().Single(a => a.Key == "LauncherServer").Value;
        // The stand-in listens at the port of the launcher's own server address (App.config).
        private static readonly int Port = new Uri(Config.SoapURL).Port;
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "launcher-server-" + Guid.NewGuid().ToString("N"));
        private Process _process;

        public LauncherServerFixture() => Start();

        /// <summary>The stand-in's data file: its users, products and versions.</summary>
        public JObject Data => JObject.Parse(File.ReadAllText(Path.Combine(Path.GetDirectoryName(Dll), "data.json")));

        /// <summary>The last call of the operation that the stand-in received, as it recorded it.</summary>
        public JObject Received(string op) =>
            File.ReadLines(Path.Combine(_folder, "received.jsonl")).Select(JObject.Parse).Last(r => (string)r["op"] == op);

        public void Start(params string[] settings)
        {
            string arguments = string.Join(" ", new[] { Dll, "--Certificate=" + Path.Combine(_folder, "localhost.pfx"),
                "--Records=" + Path.Combine(_folder, "received.jsonl"), "--Listen=127.0.0.1:" + Port }.Concat(settings).Select(a => "\"" + a + "\""));
            _process = Process.Start(new ProcessStartInfo("dotnet", arguments) { UseShellExecute = false, RedirectStandardOutput = true });
            _process.BeginOutputReadLine();

            for (var waited = Stopwatch.StartNew(); !Listening() || !File.Exists(Path.Combine(_folder, "localhost.crt")); Thread.Sleep(200))
                if (_process.HasExited || waited.Elapsed.TotalSeconds > 60)
                    throw new InvalidOperationException("The launcher server stand-in did not start");

            // Mono trusts a certificate only under its OpenSSL subject hash (that of CN=localhost) in this folder.
            string config = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
            string trust = Path.Combine(string.IsNullOrEmpty(config) ? Path.Combine(Environment.GetEnvironmentVariable("HOME"), ".config") : config, ".mono", "new-certs", "Trust");
            Directory.CreateDirectory(trust);
            File.Copy(Path.Combine(_folder, "localhost.crt"), Path.Combine(trust, "ce275665.0"), true);
        }

        public void Stop()
        {
            if (!_process.HasExited) _process.Kill();
            _process.WaitForExit();
        }

        public void Dispose()
        {
            Stop();
            Directory.Delete(_folder, true);
        }

        private static bool Listening()
        {
            try
            {
                using (var client = new TcpClient()) client.Connect("127.0.0.1", Port);
                return true;
            }
            catch (SocketException)
            {
                return false;
            }
        }
    }

    [CollectionDefinition("Launcher server")]
    public sealed class LauncherServerCollection : ICollectionFixture<LauncherServerFixture>
    {
    }
}
