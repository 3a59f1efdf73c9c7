/*
 * Connects builders to a local TDS server started once per test process. The first call picks a
 * free loopback port, runs tds_server.py with a temporary SQLite file, waits for its first output
 * line and caches the connection string. Every call then sets DBType 1 and that string on the
 * builder, which passes them on to DatabaseFactory.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using DRAREVEL.RTFDilekce;

namespace RTFDilekce.Tests
{
    /// <summary>
    /// Starts the SQL Server stand-in (stubs/SqlServer) once, on a free port and a new SQLite file,
    /// and stops it when the tests end.
    /// </summary>
    internal static class SqlSunucusu
    {
        /// <summary>
        /// Stays null until the server has started, so later calls reuse the same server.
        /// </summary>
        private static string _Baglanti;
        public static string VeritabaniDosyasi;

        /// <summary>Points the builder, and so DatabaseFactory, at the stand-in.</summary>
        public static IReportBuilder Baglan(IReportBuilder Rapor)
        {
            if (_Baglanti == null)
            {
                // Port 0 lets the OS pick a free port. The listener is stopped again so the script
                // can bind that port.
                TcpListener dinleyici = new TcpListener(IPAddress.Loopback, 0);
                dinleyici.Start();
                int port = ((IPEndPoint)dinleyici.LocalEndpoint).Port;
                dinleyici.Stop();
                string kok = AppDomain.CurrentDomain.BaseDirectory;
                while (!File.Exists(Path.Combine(kok, "stubs", "SqlServer", "tds_server.py"))) kok = Path.GetDirectoryName(kok);
                VeritabaniDosyasi = Path.Combine(Path.GetTempPath(), "rtfdilekce-" + port + ".sqlite");
                Process sunucu = Process.Start(new ProcessStartInfo("python3", string.Format("stubs/SqlServer/tds_server.py {0} \"{1}\"", port, VeritabaniDosyasi))
                {
                    WorkingDirectory = kok,
                    UseShellExecute = false,
                    RedirectStandardOutput = true
                });
                // Blocks until the server prints a line, which is taken as the sign it is ready.
                sunucu.StandardOutput.ReadLine();
                // When the domain unloads, the server is killed and its database file deleted.
                AppDomain.CurrentDomain.DomainUnload += (s, e) => { sunucu.Kill(); File.Delete(VeritabaniDosyasi); };
                _Baglanti = string.Format("Data Source=127.0.0.1,{0};Initial Catalog=rtfdilekce;User ID=sa;Password=x;Encrypt=false;Pooling=false", port);
            }
            Rapor.DBType = 1;
            Rapor.ConnectionString = _Baglanti;
            return Rapor;
        }
    }
}
