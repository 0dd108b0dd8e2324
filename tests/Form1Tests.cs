/*
 * Tests drive the renamer in two ways: in process, through a Form1 subclass that raises a file
 * drop, and as a separate mono process. Each test builds its own temp folder with Temp. It fills
 * the folder from Photos or with empty files that share one write time, then compares the sorted
 * listing from Names against an expected string. In the Photos folder the JPEG's capture date
 * differs from its write time, so the expected names show which date each mode used.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace nsDateNameSW.Tests
{
    public class Form1Tests
    {
        /// <summary>
        /// The test output folder; the tests start nsDateNameSW.exe from here or copy all of it.
        /// </summary>
        static readonly string Bin = AppDomain.CurrentDomain.BaseDirectory;

        class DropForm : Form1
        {
            public void Drop(string[] paths)
            {
                // OnDragDrop is protected, so this subclass exposes it, passing the paths under
                // the FileDrop format with zero key state and coordinates.
                OnDragDrop(new DragEventArgs(new DataObject(DataFormats.FileDrop, paths), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy));
            }
        }

        [Fact]
        public void StartOpensTheWindow()
        {
            Process app = Mono("\"" + Path.Combine(Bin, "nsDateNameSW.exe") + "\"", Bin);
            try
            {
                bool seen = false;
                // Polls every 300 ms until the window appears, the app exits or 60 seconds pass.
                for (Stopwatch sw = Stopwatch.StartNew(); !seen && !app.HasExited && sw.Elapsed.TotalSeconds < 60; Thread.Sleep(300))
                {
                    Process x = Process.Start(new ProcessStartInfo("xwininfo", "-root -tree") { UseShellExecute = false, RedirectStandardOutput = true });
                    // xwininfo -tree prints window names in double quotes, so matching the quotes
                    // requires the exact title.
                    seen = x.StandardOutput.ReadToEnd().Contains("\"nsDateNameSW\"");
                }
                Assert.True(seen);
            }
            finally
            {
                if (!app.HasExited) app.Kill();
            }
        }

        [Theory]
        [InlineData("r1", "20210203_040506.jpg note.txt plain.PNG")]
        [InlineData("r2", "20190102_030405.PNG 20210203_040506.jpg note.txt")]
        [InlineData("r3", "20180101_000000.jpg 20190102_030405.PNG note.txt")]
        public void DropRenamesAfterTheCheckedMode(string mode, string expected)
        {
            string dir = Photos();
            using (DropForm form = new DropForm())
            {
                ((RadioButton)form.Controls[mode]).Checked = true;
                // The form is never shown; the renaming must be done when Drop returns. With r3,
                // photo.jpg becomes 20180101_000000.jpg from its write time rather than its 2021
                // capture date.
                form.Drop(Directory.GetFiles(dir));
            }
            Assert.Equal(expected, Names(dir));
        }

        [Theory]
        [InlineData("r1", "20210203_040506.jpg note.txt plain.PNG")]
        [InlineData("r3", "20180101_000000.jpg 20190102_030405.PNG note.txt")]
        public void CommandLineRenamesAfterTheMarkerAndExits(string marker, string expected)
        {
            string app = Path.Combine(Temp(), "app");
            Directory.CreateDirectory(app);
            foreach (string file in Directory.GetFiles(Bin))
            {
                // A private copy of the build lets the marker file sit next to the exe without
                // touching Bin.
                File.Copy(file, Path.Combine(app, Path.GetFileName(file)));
            }
            File.WriteAllText(Path.Combine(app, marker + ".txt"), "");
            string dir = Photos();
            // Relative file names resolve against the photos folder, which is the working
            // directory.
            Process run = Mono("\"" + Path.Combine(app, "nsDateNameSW.exe") + "\" photo.jpg plain.PNG note.txt", dir);
            // The app must exit by itself; each expected result equals the drop result for the
            // same radio button.
            Assert.True(run.WaitForExit(60000));
            Assert.Equal(expected, Names(dir));
            Directory.Delete(Path.GetDirectoryName(app), true);
        }

        [Fact]
        public void DropKeepsTheExtensionCaseSkipsOtherTypesAndNumbersTakenNames()
        {
            string dir = Temp();
            foreach (string name in new[] { "a.gif", "b.gif", "c.gif", "d.Jpeg", "e.BMP", "f.tif" })
            {
                File.WriteAllText(Path.Combine(dir, name), "");
                File.SetLastWriteTime(Path.Combine(dir, name), new DateTime(2020, 1, 2, 3, 4, 5));
            }
            using (DropForm form = new DropForm())
            {
                // Sorting fixes the drop order, so the names taken and the numbers given stay the
                // same on every run.
                form.Drop(Directory.GetFiles(dir).OrderBy(f => f).ToArray());
            }
            Assert.Equal("20200102_030405 (1).gif 20200102_030405 (2).gif 20200102_030405.BMP 20200102_030405.Jpeg 20200102_030405.gif f.tif", Names(dir));
        }

        static Process Mono(string arguments, string folder)
        {
            return Process.Start(new ProcessStartInfo("mono", arguments) { WorkingDirectory = folder, UseShellExecute = false });
        }

        static string Temp()
        {
            return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;
        }

        static string Names(string dir)
        {
            // Ordinal order sorts by character code: " (1)" precedes ".", and ".BMP" precedes
            // ".Jpeg", which precedes ".gif".
            return string.Join(" ", Directory.GetFiles(dir).Select(Path.GetFileName).OrderBy(n => n, StringComparer.Ordinal));
        }

        // A folder with a JPEG that has a capture date, a PNG that has none and a text file.
        static string Photos()
        {
            string dir = Temp();
            Jpeg(Path.Combine(dir, "photo.jpg"), "2021:02:03 04:05:06");
            using (Bitmap plain = new Bitmap(8, 8)) plain.Save(Path.Combine(dir, "plain.PNG"), ImageFormat.Png);
            File.WriteAllText(Path.Combine(dir, "note.txt"), "");
            // These write times differ from the JPEG's capture date, so the expected names tell
            // the modes apart.
            File.SetLastWriteTime(Path.Combine(dir, "photo.jpg"), new DateTime(2018, 1, 1));
            File.SetLastWriteTime(Path.Combine(dir, "plain.PNG"), new DateTime(2019, 1, 2, 3, 4, 5));
            return dir;
        }

        // Noise keeps the JPEG over 64 KiB, below which libgdiplus drops its EXIF block.
        static void Jpeg(string path, string date)
        {
            // The fixed seed makes the noise, and so the file size, the same on every run.
            Random random = new Random(1);
            MemoryStream jpeg = new MemoryStream();
            using (Bitmap noise = new Bitmap(400, 400))
            {
                for (int x = 0; x < 400; x++)
                    for (int y = 0; y < 400; y++)
                        noise.SetPixel(x, y, Color.FromArgb(random.Next() | unchecked((int)0xFF000000)));
                noise.Save(jpeg, ImageFormat.Jpeg);
            }
            // APP1 "Exif": a little-endian TIFF whose IFD0 points to an Exif IFD holding DateTimeOriginal (0x9003).
            byte[] app1 = {
                0xFF, 0xE1, 0, 72, (byte)'E', (byte)'x', (byte)'i', (byte)'f', 0, 0,
                (byte)'I', (byte)'I', 42, 0, 8, 0, 0, 0,
                1, 0, 0x69, 0x87, 4, 0, 1, 0, 0, 0, 26, 0, 0, 0, 0, 0, 0, 0,
                1, 0, 0x03, 0x90, 2, 0, 20, 0, 0, 0, 44, 0, 0, 0, 0, 0, 0, 0 };
            byte[] bytes = jpeg.ToArray();
            // Splices the APP1 block and the zero-terminated date in right after the two-byte
            // start marker, ahead of the encoder's own segments.
            File.WriteAllBytes(path, bytes.Take(2).Concat(app1).Concat(Encoding.ASCII.GetBytes(date + "\0")).Concat(bytes.Skip(2)).ToArray());
        }
    }
}
