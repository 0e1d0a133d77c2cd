using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;
using LifeHacks.Host;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LifeHacks.Tests
{
    /// <summary>
    /// The app started through the phone stand-in, with the database stand-in served over a folder
    /// of node files.
    /// </summary>
    sealed class Session : IDisposable
    {
        public static readonly string Root = FindRoot();
        readonly Process database;
        readonly StringWriter output = new StringWriter();
        int read;

        public Session(string data = "stubs/firebase")
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            database = Process.Start(new ProcessStartInfo("python3", $"-m http.server {port} --bind localhost --directory {Path.Combine(Root, data)}") { RedirectStandardOutput = true, RedirectStandardError = true });
            for (var tries = 0; !Answers(port); tries++)
            {
                Assert.True(tries < 100, "the database stand-in did not start");
                Thread.Sleep(50);
            }
            Environment.SetEnvironmentVariable("FIREBASE_DATABASE_EMULATOR_HOST", "localhost:" + port);
            Phone = new Phone(output);
            Phone.Start();
        }

        public Phone Phone { get; }

        /// <summary>
        /// What the phone printed since the last look.
        /// </summary>
        public string Printed()
        {
            var text = output.ToString().Substring(read);
            read += text.Length;
            return text;
        }

        /// <summary>
        /// Carries out a command and returns what the phone printed for it.
        /// </summary>
        public string Do(string command)
        {
            Printed();
            Phone.Do(command);
            return Printed();
        }

        public string Tap(string text) => Do("tap " + Number(text));

        /// <summary>
        /// The number of the first element on the screen whose line is the text.
        /// </summary>
        public int Number(string text)
        {
            var line = Screen().Select(l => Regex.Match(l, @"^\s*(\d+) (.*)$")).First(m => m.Success && m.Groups[2].Value == text);
            return int.Parse(line.Groups[1].Value);
        }

        /// <summary>
        /// The lines of the top page as last shown.
        /// </summary>
        public string[] Screen()
        {
            var all = output.ToString();
            return all.Substring(all.LastIndexOf("== ")).Split('\n').Select(l => l.TrimEnd('\r')).ToArray();
        }

        /// <summary>
        /// The list rows on the screen, without their numbers.
        /// </summary>
        public string[] Rows() => Screen().Where(l => l.Contains(" | ")).Select(l => Regex.Replace(l, @"^\s*\d+ ", "")).ToArray();

        static bool Answers(int port)
        {
            try
            {
                using (new TcpClient("localhost", port))
                    return true;
            }
            catch (SocketException)
            {
                return false;
            }
        }

        static string FindRoot()
        {
            var dir = AppContext.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "LifeHacks.sln")))
                dir = Path.GetDirectoryName(dir);
            return dir;
        }

        public void Dispose()
        {
            Phone.Dispose();
            database.Kill();
            database.WaitForExit();
        }
    }
}
