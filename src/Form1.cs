/*
 * Renames image files to the time they were taken or last written. Files come from the command
 * line or are dropped on the form, and the new name is "yyyyMMdd_HHmmss" plus the original
 * extension. The three radio buttons choose the source of the time: the image's EXIF capture time,
 * the file's last-write time, or the capture time falling back to the last-write time. Form1_Load
 * sets that choice from marker files beside the executable. With arguments it renames each file
 * and calls Application.Exit; otherwise it enables dropping. FileNameChange does the filtering,
 * naming, collision handling and move for one path.
 */
using System;
using System.Drawing;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.IO;

namespace nsDateNameSW
{
    public partial class Form1 : Form
    {
        string[] FilePaths;
        public Form1()
        {
            InitializeComponent();
        }

        private void Form1_Load(object sender, EventArgs e)
        {
			string myExePath = Application.ExecutablePath;
			// Cuts the path at the last separator to keep only the executable's folder, e.g.
			// "C:\tools\app.exe" gives "C:\tools".
			myExePath = myExePath.Substring(0, myExePath.LastIndexOf(Path.DirectorySeparatorChar));
			
			// Marker files are checked in the order r1, r2, r3 and the first one found wins; with
			// none, the designer default r2 stays checked.
			if (File.Exists(myExePath + Path.DirectorySeparatorChar + "r1.txt"))
			{
				r1.Checked = true;
			}
			else if (File.Exists(myExePath + Path.DirectorySeparatorChar + "r2.txt"))
			{
				r2.Checked = true;
			}
			else if (File.Exists(myExePath + Path.DirectorySeparatorChar + "r3.txt"))
			{
				r3.Checked = true;
			}

            string[] arrArgs = System.Environment.GetCommandLineArgs();
            // Index 0 is the program itself, so only later entries are treated as files.
            if (arrArgs.Length >= 2)
            {
                for (int i = 1; i < arrArgs.Length; i++)
                {
                    FileNameChange(Path.GetFullPath(arrArgs[i]));
                }
				
				Application.Exit();
			}

            this.AllowDrop = true;
        }

        private void Form1_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop)) e.Effect = DragDropEffects.Copy;
            else e.Effect = DragDropEffects.None;
        }

        private void Form1_DragDrop(object sender, DragEventArgs e)
        {
            // Holds the dropped paths; each is processed in drop order.
            FilePaths = (string[])e.Data.GetData(DataFormats.FileDrop, false);
            for (int i = 0; i < FilePaths.Length; i++)
            {
                FileNameChange(FilePaths[i]);
            }
        }

        private void FileNameChange(string FilePath)
        {
            string FileExtension = Path.GetExtension(FilePath).ToLower();
            // The comparison uses the lowered extension, so ".JPG" passes; any other type is
            // skipped silently.
            if (FileExtension != ".jpg" && FileExtension != ".png" && FileExtension != ".bmp" && FileExtension != ".gif" && FileExtension != ".jpeg")
            {
                return;
            }

            string NewFileName = "";
            // Maps the checked button to 1, 2 or 3; if none is checked the sum is 0, no case
            // matches, and the empty name below ends the call.
            int RadioNum = (r1.Checked == true ? 1 : 0) + (r2.Checked == true ? 2 : 0) + (r3.Checked == true ? 3 : 0);
            switch (RadioNum)
            {
                case 1:
                    NewFileName = GetDateTimeFromImage(FilePath);
                    break;

                case 2:
                    NewFileName = GetDateTimeFromImage(FilePath);
                    if (NewFileName == "")
                    {
                        NewFileName = GetDateTimeFromFileInfo(FilePath);
                    }
                    break;

                case 3:
                    NewFileName = GetDateTimeFromFileInfo(FilePath);
                    break;
            }

            // An empty name means no date was found, so the file is left untouched.
            if (NewFileName == "")
            {
                return;
            }

            string EXT = Path.GetExtension(FilePath);
            string DIR = Path.GetDirectoryName(FilePath);
            string CHANGE_FILE = DIR + Path.DirectorySeparatorChar + NewFileName + EXT;
            int SuffixNum = 1;
            // Counts up until a free name or the file's own: "20240101_120000.jpg" taken gives
            // "20240101_120000 (1).jpg", then "(2)" and so on.
            while (File.Exists(CHANGE_FILE) && CHANGE_FILE != FilePath)
            {
                CHANGE_FILE = DIR + Path.DirectorySeparatorChar + NewFileName + " (" + SuffixNum.ToString() + ")" + EXT;
                SuffixNum++;
            }
            // A file that already has its name stays.
            if (CHANGE_FILE == FilePath)
            {
                return;
            }
            // One that cannot be moved (locked, read-only, gone) is left as it is, and the other
            // files are still renamed.
            try
            {
                File.Move(FilePath, CHANGE_FILE);
            }
            catch
            {
            }
        }

        public static string GetDateTimeFromImage(string filePath)
        {
            try
            {
                using (FileStream inStrm = new FileStream(filePath, FileMode.Open, FileAccess.Read))
                {
                    using (Image obImage = Image.FromStream(inStrm, false, false))
                    {

                        // 0x9003 is the EXIF DateTimeOriginal tag; a missing tag throws and ends
                        // in the empty result.
                        PropertyItem prop = obImage.GetPropertyItem(0x9003);

                        // The tag holds text such as "2024:01:01 12:00:00" followed by a NUL; once
                        // trimmed and parsed, that gives "20240101_120000".
                        DateTime dt = DateTime.ParseExact(Encoding.UTF8.GetString(prop.Value).Trim('\0'), "yyyy:MM:dd HH:mm:ss", null);
                        return dt.ToString("yyyyMMdd_HHmmss");
                    }
                }
            }
            catch
            {
                // Any failure, including an unreadable file or a non-image, returns "", which
                // callers read as "no date".
                return "";
            }
        }

        private string GetDateTimeFromFileInfo(string filePath)
        {
            try
            {
                FileInfo fi = new FileInfo(filePath);
                // Uses local time, so the name follows the machine's time zone.
                DateTime dt = fi.LastWriteTime;
                return dt.ToString("yyyyMMdd_HHmmss");
            }
            catch
            {
                return "";
            }
        }
    }
}
