/*
 * Checks that a fixed set of program files has the same product version in a local folder and in
 * two network folders, and shows every copy in a grid. On load, GetSettings fills the file list
 * and the grid is set to build its columns from its data. The check menu drives CompareVersions,
 * which calls GetVersionData once per file to grow one shared GridData array, binds that array
 * through LoadGrid, then scans neighbouring rows. Only a full match is announced aloud, through
 * SpeakMessage, and only when voice is allowed.
 */
namespace VELTELIO
{
    using System;
    using System.Collections;
    using System.Data;
    using System.Diagnostics;
    using System.Runtime.CompilerServices;
    using System.Windows;
    using System.Windows.Controls;
    using Microsoft.VisualBasic;
    using Microsoft.VisualBasic.CompilerServices;

    public partial class MainWindow : System.Windows.Window
    {
        private System.Windows.Controls.DataGridTextColumn _FolderCol;
        private System.Windows.Controls.DataGridTextColumn _NameCol;
        private System.Windows.Controls.DataGridTextColumn _VersionCol;
        private System.Windows.Controls.DataGridTextColumn _DateCol;
        /// <summary>
        /// Controls whether SpeakMessage talks. It starts true and then follows the voice menu's
        /// checked state.
        /// </summary>
        private bool _AllowVoice;
        /// <summary>
        /// Bare file names, read in list order by each check. GetSettings fills this list.
        /// </summary>
        private string[] _FilesToCheck;
        /// <summary>
        /// Each folder constant ends in a backslash because file names are appended to it directly.
        /// </summary>
        private const string EXEDIR = "\\\\fileserver.example\\ntpublic\\1QSSNETProduction\\";
        private const string DLLDIR = "\\\\fileserver.example\\ntpublic\\1QSSNETDLLProduction\\";
        private const string QCCDIR = "c:\\teltanor\\qsscontrolcenter\\";

        public MainWindow()
        {
            // Settings and grid setup wait for Loaded, after InitializeComponent has created the
            // named controls they use.
            this.Loaded += new System.Windows.RoutedEventHandler(Form1_Load);
            this._FolderCol = new System.Windows.Controls.DataGridTextColumn();
            this._NameCol = new System.Windows.Controls.DataGridTextColumn();
            this._VersionCol = new System.Windows.Controls.DataGridTextColumn();
            this._DateCol = new System.Windows.Controls.DataGridTextColumn();
            this._AllowVoice = true;
            this.InitializeComponent();
        }

        private void Form1_Load(object sender, System.EventArgs e)
        {
            // The file list must exist before any check runs. The menu is then set to match the
            // default voice setting.
            this.GetSettings();
            this.FormatMainGrid();
            this.mnuAllowVoice.IsChecked = this._AllowVoice;
        }

        private void tsbClose_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        private void mnuCheckVersion_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // A mismatch or an error returns false and stays silent.
            if (this.CompareVersions())
            {
                this.SpeakMessage("All versions Match");
            }
        }

        private void mnuAllowVoice_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Takes the menu item's checked state when it is clicked, so later calls to
            // SpeakMessage follow it.
            this._AllowVoice = this.mnuAllowVoice.IsChecked;
        }

        private bool CompareVersions()
        {
            bool functionReturnValue = false;

            try
            {
                // Starts null so that the first GetVersionData call creates the array. Each later
                // call grows it by two or three rows.
                GridData[] holdInfo = null;
                if (Information.IsNothing(this._FilesToCheck))
                {
                    Interaction.MsgBox("There are no files in the list to check", MsgBoxStyle.Exclamation, "Version Comparer");
                    functionReturnValue = false;
                    return functionReturnValue;
                }

                // UBound gives the last index, so for seven files the loop runs over indexes 0 to
                // 6.
                for (int i = 0, loopTo = Information.UBound(this._FilesToCheck, 1); i <= loopTo; i++)
                {
                    this.UpdateTextField(i);
                    this.GetVersionData(this._FilesToCheck[i], ref holdInfo);
                }

                // The grid is filled before the scan, so every row is shown even when the scan
                // stops early on a mismatch.
                this.LoadGrid(ref holdInfo);

                // Each file's rows stand together, so a row with the same name as the row above
                // it must also have the same version, or the versions do not match.
                for (int i = 1, loopTo = Information.UBound(holdInfo, 1); i <= loopTo; i++)
                {
                    // The comparison is case-sensitive, and a "* not found *" row differs from any
                    // real version, so a missing copy counts as a mismatch. For three EXE names
                    // and four others, 3×2 + 4×3 = 18 rows are scanned.
                    if (Operators.CompareString(holdInfo[i].Name, holdInfo[i - 1].Name, false) == 0 && Operators.CompareString(holdInfo[i].Version, holdInfo[i - 1].Version, false) != 0)
                    {
                        functionReturnValue = false;
                        return functionReturnValue;
                    }
                }

                functionReturnValue = true;
            }
            catch (Exception ex)
            {
                // Any exception, such as a failed version read, is shown to the user and reported
                // as no match.
                Interaction.MsgBox(ex.Message, MsgBoxStyle.Exclamation, "Version Comparer");
                functionReturnValue = false;
            }

            return functionReturnValue;
        }

        private string UpdateTextField(int intX)
        {
            // Builds text such as "Processing file qssnetbase.dll (4/7)". The position is
            // one-based, and the total is the last index plus one.
            txtStatus.Text = "Processing file " + this._FilesToCheck[intX] + " (" + Conversions.ToString(intX + 1) + "/" + Conversions.ToString(checked(Information.UBound(this._FilesToCheck, 1) + 1)) + ")";
            return "";
        }

        private void LoadGrid(ref GridData[] holdInfo)
        {
            DataTable dt = new DataTable();
            dt.Clear();
            // These column names become the grid headers, because FormatMainGrid turned on
            // automatic columns.
            dt.Columns.Add("Folder", Type.GetType("System.String"));
            dt.Columns.Add("Name", Type.GetType("System.String"));
            dt.Columns.Add("Version", Type.GetType("System.String"));
            dt.Columns.Add("DateTime", Type.GetType("System.String"));
            // Binding the view before adding rows works, because a DataView shows rows that are
            // added to its table later.
            grdMain.ItemsSource = dt.DefaultView;

            int loopTo = Information.UBound(holdInfo, 1);
            for (int i = 0; i <= loopTo; i++)
            {
                ref var stData = ref holdInfo[i];
                DataRow dr;
                dr = dt.NewRow();
                dr["Folder"] = stData.Folder;
                dr["Name"] = stData.Name;
                dr["Version"] = stData.Version;
                dr["DateTime"] = stData.DateTime;
                dt.Rows.Add(dr);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
        private void GetVersionData(string fileName, ref GridData[] holdInfo)
        {
            string qcFile, exeFile, dllFile;
            // Every file gets a local row and an EXE-folder row. The DLL path is used only if it
            // is kept below.
            qcFile = QCCDIR + fileName;
            exeFile = EXEDIR + fileName;
            dllFile = DLLDIR + fileName;
            Interaction.CreateObject("Scripting.FileSystemObject", "");
            // A name ending in EXE, in any letter case, clears the DLL path, so the file gets two
            // rows instead of three.
            if (Operators.CompareString(Strings.UCase(Strings.Right(fileName, 3)), "EXE", false) == 0)
            {
                dllFile = "";
            }

            int upper = 0;
            // CopyArray keeps the existing rows in a larger array, like a preserving resize. On
            // the second call UBound is 2, so upper becomes 3 and a four-element array is made.
            if (Information.IsNothing(holdInfo))
            {
                holdInfo = new GridData[upper + 1];
            }
            else
            {
                upper = checked(Information.UBound(holdInfo, 1) + 1);
                holdInfo = (GridData[])Utils.CopyArray(holdInfo, new GridData[upper + 1]);
            }

            // The ref writes straight into the array element. GridData is a struct, so a plain
            // local would be a copy and these writes would be lost.
            ref var qccData = ref holdInfo[upper];
            qccData.Folder = "TELTANOR";
            qccData.Name = fileName.Trim();
            // Dir returns an empty string when nothing matches, so the row gets a marker version
            // and its DateTime stays null.
            if (Operators.CompareString(FileSystem.Dir(qcFile, FileAttribute.Normal), "", false) == 0)
            {
                qccData.Version = "* not found *";
            }
            else
            {
                FileVersionInfo f;
                f = FileVersionInfo.GetVersionInfo(qcFile);
                // The check compares ProductVersion. The file time is formatted as 12-hour time
                // with AM or PM.
                qccData.Version = f.ProductVersion;
                qccData.DateTime = Strings.Format(FileSystem.FileDateTime(qcFile), "MM/dd/yyyy hh:mm:ss tt");
            }

            // Grows the array by one more slot, because the local row now fills the last one.
            upper = checked(Information.UBound(holdInfo, 1) + 1);
            holdInfo = (GridData[])Utils.CopyArray(holdInfo, new GridData[upper + 1]);
            ref var exeData = ref holdInfo[upper];
            exeData.Folder = "EXE ";
            exeData.Name = fileName.Trim();
            if (Operators.CompareString(FileSystem.Dir(exeFile, FileAttribute.Normal), "", false) == 0)
            {
                exeData.Version = "* not found *";
            }
            else
            {
                FileVersionInfo f;
                f = FileVersionInfo.GetVersionInfo(exeFile);
                exeData.Version = f.ProductVersion;
                exeData.DateTime = Strings.Format(FileSystem.FileDateTime(exeFile), "MM/dd/yyyy hh:mm:ss tt");
            }

            // This is empty only when the name ended in EXE.
            if (Operators.CompareString(dllFile, "", false) != 0)
            {
                upper = checked(Information.UBound(holdInfo, 1) + 1);
                holdInfo = (GridData[])Utils.CopyArray(holdInfo, new GridData[upper + 1]);
                ref var dllData = ref holdInfo[upper];
                dllData.Folder = "DLL ";
                dllData.Name = fileName.Trim();
                if (Operators.CompareString(FileSystem.Dir(dllFile, FileAttribute.Normal), "", false) == 0)
                {
                    dllData.Version = "* not found *";
                }
                else
                {
                    FileVersionInfo f;
                    f = FileVersionInfo.GetVersionInfo(dllFile);
                    dllData.Version = f.ProductVersion;
                    dllData.DateTime = Strings.Format(FileSystem.FileDateTime(dllFile), "MM/dd/yyyy hh:mm:ss tt");
                }
            }
        }

        private void SpeakMessage(string holdMessage)
        {
            // Nothing is spoken when voice is turned off or the message is blank or only
            // whitespace.
            if (this._AllowVoice && Operators.CompareString(holdMessage.Trim(), "", false) != 0)
            {
                try
                {
                    // Creates a SAPI voice by ProgID and calls Speak late-bound. Any failure is
                    // swallowed, so speech problems never fail the check.
                    NewLateBinding.LateCall(Interaction.CreateObject("SAPI.SpVoice", ""), null, "Speak", new object[] { holdMessage }, null, null, null, true);
                }
                catch (Exception)
                {
                }
            }
        }

        private void GetSettings()
        {
            // The list is fixed at seven names: three programs, then four libraries.
            // CompareVersions treats a null list as "nothing to check".
            this._FilesToCheck = new string[7];
            this._FilesToCheck[0] = "qssnetappayments.exe";
            this._FilesToCheck[1] = "qssnethrmaint.exe";
            this._FilesToCheck[2] = "qssnetapbatch.exe";
            this._FilesToCheck[3] = "qssnetbase.dll";
            this._FilesToCheck[4] = "qssnetdatabases.dll";
            this._FilesToCheck[5] = "qssnetcontrols.dll";
            this._FilesToCheck[6] = "qssnetshared.dll";
        }

        private void FormatMainGrid()
        {
            // Columns come from the DataTable that LoadGrid binds as ItemsSource.
            grdMain.AutoGenerateColumns = true;
        }

        /// <summary>
        /// One grid row holds the folder label, the trimmed file name, the product version or a
        /// not-found marker, and the formatted file time.
        /// </summary>
        public struct GridData
        {
            public string Folder;
            public string Name;
            public string Version;
            public string DateTime;
        }
    }
}
