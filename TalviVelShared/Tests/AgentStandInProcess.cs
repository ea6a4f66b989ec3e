namespace TalviVel.Tests
{
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Net;
    using System.Net.Sockets;
    using System.Threading;

    /// <summary>
    /// Runs stubs/AgentStandIn (copied beside the tests) on a free loopback port with the given seed, until disposed.
    /// </summary>
    public sealed class AgentStandInProcess : IDisposable
    {
        private readonly Process process;
        private readonly string seedFile = Path.GetTempFileName();

        public AgentStandInProcess(string seedXml)
        {
            File.WriteAllText(this.seedFile, seedXml);
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            this.Port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();

            string exe = Path.Combine(Path.GetDirectoryName(typeof(AgentStandInProcess).Assembly.Location), "AgentStandIn.exe");
            string args = this.Port + " \"" + this.seedFile + "\"";
            bool mono = Type.GetType("Mono.Runtime") != null;
            this.process = new Process { StartInfo = new ProcessStartInfo(mono ? "mono" : exe, mono ? "\"" + exe + "\" " + args : args) { UseShellExecute = false, RedirectStandardOutput = true } };
            var listening = new ManualResetEventSlim();
            this.process.OutputDataReceived += (sender, e) => { if (e.Data != null && e.Data.Contains("listening")) listening.Set(); };
            this.process.Start();
            this.process.BeginOutputReadLine();
            if (!listening.Wait(TimeSpan.FromSeconds(30)))
            {
                this.Dispose();
                throw new InvalidOperationException("AgentStandIn did not start on port " + this.Port);
            }
        }

        public int Port { get; private set; }

        public string Url
        {
            get { return "http://127.0.0.1:" + this.Port + "/"; }
        }

        /// <summary>
        /// Stops the stand-in's process (true), so that requests wait for their answers, or lets it go on (false).
        /// </summary>
        public void Pause(bool paused)
        {
            Process.Start("kill", (paused ? "-STOP " : "-CONT ") + this.process.Id).WaitForExit();
        }

        public void Dispose()
        {
            if (!this.process.HasExited)
            {
                this.process.Kill();
                this.process.WaitForExit(10000);
            }

            this.process.Dispose();
            File.Delete(this.seedFile);
        }
    }
}
