/*
 * Runs the print path without preview and checks the result through the CUPS PDF queue. The test
 * snapshots ~/PDF, prints, polls for a new non-empty PDF, then reads it with the pdfinfo and
 * pdftotext command-line tools through Calistir.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using DRAREVEL.RTFDilekce;
using Xunit;

namespace RTFDilekce.Tests
{
    public class YazdirmaTests
    {
        private static string Calistir(string Program, string Argumanlar)
        {
            using (Process islem = Process.Start(new ProcessStartInfo(Program, Argumanlar) { UseShellExecute = false, RedirectStandardOutput = true }))
            {
                // Output is read to the end before WaitForExit, so a full output pipe cannot stall
                // the child process.
                string cikti = islem.StandardOutput.ReadToEnd();
                islem.WaitForExit();
                return cikti;
            }
        }

        // Preview=false merges and prints without a window to DefaultPrinter, NumberOfCopies
        // copies: the CUPS PDF queue writes one PDF holding the merged text on copies x pages pages.
        [Fact]
        public void RaporYaziciyaKopyalariylaGider()
        {
            string klasor = Path.Combine(Environment.GetEnvironmentVariable("HOME"), "PDF");
            Directory.CreateDirectory(klasor);
            // Files already present are excluded when searching for the new PDF.
            string[] onceki = Directory.GetFiles(klasor);
            IReportBuilder rapor = EditorTests.DoluRapor();
            rapor.AssignValues(2, 7, 3, "İhtarname", "PDF", 2, "avukat", false, false);
            rapor.ShowReport();

            string pdf = null;
            // Polls every 500 ms, up to 60 times, which is 30 seconds.
            for (int i = 0; i < 60 && pdf == null; i++)
            {
                Thread.Sleep(500);
                // A zero-length file is skipped, since the queue may create it before writing.
                pdf = Directory.GetFiles(klasor, "*.pdf").Except(onceki).FirstOrDefault(f => new FileInfo(f).Length > 0);
            }
            Assert.NotNull(pdf);
            // Gives the writer time to finish before the file is read.
            Thread.Sleep(1000);
            // Four pages are two copies of a two-page report.
            Assert.Contains("Pages:           4", Calistir("pdfinfo", "\"" + pdf + "\""));
            string metin = Calistir("pdftotext", "\"" + pdf + "\" -");
            Assert.Contains("Borçlu Ali Öztürk adına Ödeme emri:", metin);
            Assert.Contains("Saygılarımla", metin);
            // Splitting on the heading yields one more piece than it has matches, so 2 means it
            // appears once per copy.
            Assert.Equal(2, metin.Split(new[] { "Ankara 3. İcra Dairesi" }, StringSplitOptions.None).Length - 1);
        }
    }
}
