using System;
using System.Threading;
using System.IO;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Calmelix.Log;
using Calmelix.Core.Forms;
using System.Diagnostics;                         
using System.Runtime.InteropServices;

namespace Calmelix.Core
{
    public class DocWatchDog
    {
        /// <summary>
        /// Snapshot taken when a document is opened for editing; the watch loop compares current
        /// file and process state against it.
        /// </summary>
        private struct WatchData
        {
            public string DOCUMENT_NAME;
            public decimal DOCUMENT_ID;
            public string FILE_TYPE;
            public DateTime FirstOpenTime;
            public Process EditorProcess;
            public bool OnOpenExclusiveLock;
            public bool OnOpenEditorProcessIsNull;

            public WatchData(Xceed.Grid.CellRow documentRow, DateTime openTime, Process p)
            {
                DOCUMENT_NAME = Convert.ToString(documentRow.Cells["DOCUMENT_NAME"].Value);
                DOCUMENT_ID = Convert.ToDecimal(documentRow.Cells["DOCUMENT_ID"].Value);
                FILE_TYPE = Convert.ToString(documentRow.Cells["FILE_TYPE"].Value);
                FirstOpenTime = openTime;
                // An editor process that has already exited is stored as null, which sets
                // OnOpenEditorProcessIsNull so the loop falls back to the file-lock test.
                if (p == null || p.HasExited)
                {
                    EditorProcess = null;
                }
                else
                {
                    EditorProcess = p;
                }
                // Records whether the file was exclusively locked at open time; with no editor
                // process, the release of this lock is the only sign that the editor closed.
                OnOpenExclusiveLock = IsFileOpenedExclusivly(MainForm.CalmelixDocFolder + DOCUMENT_NAME);
                OnOpenEditorProcessIsNull = (EditorProcess == null);
            }
        }

        //--------------------------------------------------------------------
        [Serializable]
        public struct ShellExecuteInfo
        {
            /// <summary>
            /// The fields mirror the Win32 SHELLEXECUTEINFO layout, so their order and types must
            /// stay as they are. Size must hold the marshalled size before the call, as OpenAs sets
            /// it.
            /// </summary>
            public int Size;
            public uint Mask;
            public IntPtr hwnd;
            public String Verb;
            public String File;
            public String Parameters;
            public String Directory;
            public uint Show;
            public IntPtr InstApp;
            public IntPtr IDList;
            public String Class;
            public IntPtr hkeyClass;
            public uint HotKey;
            public IntPtr Icon;
            public IntPtr hProcess;
        }

        /// <summary>
        /// SetLastError = true lets the parameterless Win32Exception in OpenAs pick up the error
        /// code of a failed call.
        /// </summary>
        [DllImport("shell32.dll", EntryPoint = "ShellExecuteEx", SetLastError = true)]
        public static extern bool ShellExecuteEx(ref ShellExecuteInfo lpExecInfo);

        /// <summary>
        /// Turns the process handle returned by ShellExecuteEx into a process id, so OpenAs can get
        /// a Process object.
        /// </summary>
        [DllImport("kernel32.dll")]
        private static extern int GetProcessId(IntPtr process);

        /// <summary>
        /// Set by the constructor, so Instance is null until a DocWatchDog is created and then
        /// refers to the most recently created one.
        /// </summary>
        private static DocWatchDog instance;

        /// <summary>
        /// Read by the loop without a lock. While it is true, each pass skips the table but the
        /// loop still sleeps.
        /// </summary>
        public bool SuspendWatchDog = false;
        /// <summary>
        /// Milliseconds between polling passes; Initialize replaces it with the configured value.
        /// </summary>
        private int watchDogWait = 1000;//default value
        /// <summary>
        /// Loop condition of the watch thread; ShutDown clears it.
        /// </summary>
        private bool watchDogCond = true;
        private BackgroundWorker watchDogThread;
        /// <summary>
        /// Maps the lower-cased file path to its WatchData. Every read and write of the table
        /// happens inside lock (documentsToWatch).
        /// </summary>
        private Hashtable documentsToWatch = new Hashtable();

        public static DocWatchDog Instance
        {
            get { return instance; }
        }

        //--------------------------------------------------------------------

        public DocWatchDog()
        {
            instance = this;
        }
        //--------------------------------------------------------------------

        public static bool IsFileOpenedExclusivly(string fileName)
        {
            bool isLocked;
            try
            {
                // Opening with FileShare.None fails while any other handle is open. Any failure,
                // including a missing file or denied access, counts as locked.
                FileStream fs = File.Open(fileName, FileMode.Open, FileAccess.ReadWrite, FileShare.None);
                fs.Close();
                isLocked = false;
            }
            catch (Exception)
            {
                isLocked = true;
            }
            return isLocked;
        }
        //--------------------------------------------------------------------
        public static Process OpenAs(string file)
        {
            // Shows the shell's open-with choice for the file, for when no editor can be started
            // directly.
            var info = new ShellExecuteInfo();

            info.Mask = 0x0000000C | 0x00000040 | 0x00000100;
            info.Size = Marshal.SizeOf(info);
            info.Verb = "openas";
            info.File = file;
            info.Show = 1;

            // A false return becomes a Win32Exception carrying the last Win32 error, which
            // StartDocumentEdit catches to check the document back in.
            if (!ShellExecuteEx(ref info))
                throw new System.ComponentModel.Win32Exception();

            // When the shell returns no process handle, null is returned, so the caller cannot
            // track an editor process.
            if (info.hProcess != IntPtr.Zero)
                return Process.GetProcessById(GetProcessId(info.hProcess));

            return null;
        }
        //--------------------------------------------------------------------

        public void Initialize()
        {
            try
            {
                // A missing key reads as null, which Convert.ToInt32 turns into 0, so polling runs
                // with no pause. A non-numeric value throws, and the worker is then never started;
                // only a warning is shown.
                watchDogWait = Convert.ToInt32(System.Configuration.ConfigurationSettings.AppSettings["watchDogWait"]);
                //this is done in different thread to help the supress the long wait that is sometimes happened during process start
                watchDogThread = new BackgroundWorker();
                // ReportProgress throws unless WorkerReportsProgress is true, and the loop reports
                // every upload and error through it.
                watchDogThread.WorkerReportsProgress = true;
                watchDogThread.DoWork += new DoWorkEventHandler(watchDogThread_DoWork);
                // ProgressChanged is raised through the synchronization context of the thread
                // calling RunWorkerAsync, so user notices run on the UI thread when Initialize is
                // called from it.
                watchDogThread.ProgressChanged += new ProgressChangedEventHandler(watchDogThread_ProgressChanged);
                watchDogThread.RunWorkerAsync();
            }
            catch (Exception ex)
            {
                Log.Instance.NotifyUser(Log.Instance.GetClientMessage("Core-00072021") + ex.Message, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        void watchDogThread_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // A value of 100 marks a success notice, shown for three seconds. The 0 used for
            // errors leaves the message shown with NotifyUser's default behaviour.
            if (e.ProgressPercentage == 100)
                Log.Instance.NotifyUser(e.UserState.ToString(), new TimeSpan(0, 0, 3));
            else //display message to user...
                Log.Instance.NotifyUser(e.UserState.ToString());

        }

        /// <summary>
        /// Runs on a thread-pool thread and returns only when thread_WatchDog's loop ends.
        /// </summary>
        void watchDogThread_DoWork(object sender, DoWorkEventArgs e)
        {
            thread_WatchDog();
        }
        //--------------------------------------------------------------------
        public void SuspendWatchDogThread()
        {
            SuspendWatchDog = true;
        }
        //--------------------------------------------------------------------

        //--------------------------------------------------------------------
        public void ResumeWatchDogThread()
        {
            SuspendWatchDog = false;
        }
        //--------------------------------------------------------------------
        public void ShutDown()
        {
            // Only clears the loop flag and does not wait. The worker stops after its current
            // sleep, and nothing happens if Initialize never created it.
            if (watchDogThread != null)
            {
                watchDogCond = false;
            }
        }
        //--------------------------------------------------------------------
        private static string GetDocumentPath(string documentName)
        {
            // Builds the local path for a document and refuses names that resolve outside
            // CalmelixDocFolder.
            string folder = MainForm.CalmelixDocFolder;
            string path = folder + documentName;
            // Appending "_" makes GetDirectoryName return the folder itself even when
            // CalmelixDocFolder lacks a trailing separator.
            string baseDir = Path.GetDirectoryName(Path.GetFullPath(folder + "_"));
            // The trailing separator keeps the prefix test from accepting a sibling folder. For
            // example, base C:\Docs\ does not prefix C:\DocsX\a.doc.
            if (!baseDir.EndsWith(Path.DirectorySeparatorChar.ToString()))
                baseDir += Path.DirectorySeparatorChar;
            string fullPath = Path.GetFullPath(string.IsNullOrEmpty(path) ? "." : path);
            // Rejects an empty name, a name leaving the folder, and one resolving to the folder
            // itself. For example, with folder C:\Docs\ and name ..\x.doc, fullPath is C:\x.doc,
            // which fails the prefix test and throws.
            if (string.IsNullOrEmpty(documentName) || !fullPath.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase) || fullPath.Length == baseDir.Length)
                throw new UnauthorizedAccessException("Invalid document name: " + documentName);
            // The unnormalized folder-plus-name path is returned rather than fullPath; callers
            // lower-case it.
            return path;
        }
        //--------------------------------------------------------------------
        public string SaveDocument(object documentID, string documentName)
        {
            // Fetches the stored bytes for viewing; StartDocumentEdit makes the same call with
            // 'Y'.
            byte[] buffer = (byte[])DataLayer.Instance.GetDocument(documentID, 'N');
            // Lower-casing makes the name match the keys that StartDocumentEdit puts into
            // documentsToWatch.
            string fileName = GetDocumentPath(documentName).ToLower();
            // Create truncates, so the file holds exactly the stored document.
            BinaryWriter writer = new BinaryWriter(new FileStream(fileName, FileMode.Create));
            writer.Write(buffer);
            writer.Close();
            return fileName;
        }
        //--------------------------------------------------------------------
        public void StartDocumentView(Xceed.Grid.CellRow documentRow)
        {
            try
            {
                try
                {
                    // Suspending keeps the loop from processing entries while this file is
                    // rewritten.
                    SuspendWatchDogThread();
                    string fileName = SaveDocument(documentRow.Cells["DOCUMENT_ID"].Value, Convert.ToString(documentRow.Cells["DOCUMENT_NAME"].Value));
                    MainForm.OpenDocument(fileName);
                    // The file has just been overwritten with the stored copy, so a pending edit
                    // of the same file is checked in without upload and is no longer watched.
                    lock (documentsToWatch)
                    {
                        if (documentsToWatch[fileName] != null)
                        {
                            CheckInDocument((WatchData)documentsToWatch[fileName]);
                            documentsToWatch.Remove(fileName);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Errors are only logged, so the caller never sees them.
                    Log.Instance.HandleException(ex);
                }
            }
            finally
            {
                // Resuming sits in finally, so polling restarts even after a failure.
                ResumeWatchDogThread();
            }
        }
        //--------------------------------------------------------------------
        public void StartDocumentEdit(Xceed.Grid.CellRow documentRow)
        {
            try
            {
                try
                {
                    SuspendWatchDogThread();
                    string documentName = Convert.ToString(documentRow.Cells["DOCUMENT_NAME"].Value);
                    string format = Convert.ToString(documentRow.Cells["FILE_TYPE"].Value);
                    string documentPath = GetDocumentPath(documentName);
                    // Fetches the stored bytes with 'Y', unlike the 'N' used for viewing.
                    byte[] buffer = (byte[])DataLayer.Instance.GetDocument(documentRow.Cells["DOCUMENT_ID"].Value, 'Y');
                    // The lower-cased path is the key in documentsToWatch; the editor itself is
                    // started with documentPath.
                    string fileName = documentPath.ToLower();
                    BinaryWriter writer = new BinaryWriter(new FileStream(fileName, FileMode.Create));
                    writer.Write(buffer);
                    writer.Close();
                    //Make sure the temporary file is clean and equal times
                    DateTime openTime = DateTime.Now;
                    File.SetCreationTime(fileName, openTime);
                    File.SetLastWriteTime(fileName, openTime);
                    ProcessStartInfo pInfo = new ProcessStartInfo();
                    pInfo.CreateNoWindow = false;
                    pInfo.FileName = documentPath;
                    // The edit verb asks the shell for the file type's edit action.
                    pInfo.Verb = "edit";
                    Process p = null;
                    try
                    {
                        // Process.Start can return null when no new process is started. The
                        // WatchData then records a null process, and detection relies on the file
                        // lock.
                        p = Process.Start(pInfo); //for Editor
                    }
                    catch
                    {
                        try
                        {
                            // Falls back to the open-with choice when the edit verb cannot be
                            // started.
                            p = OpenAs(documentPath);
                        }
                        catch
                        {
                            // No editor could be started: the document is checked in again and the error shown.
                            DataLayer.Instance.P_CHECK_DOCUMENT(documentRow.Cells["DOCUMENT_ID"].Value, "IN");
                            // Rethrowing sends the error to HandleException below, and the file is
                            // not added to the watch table.
                            throw;
                        }
                    }

                    WatchData wd = new WatchData(documentRow, DateTime.Now, p);
                    lock (documentsToWatch)
                    {
                        // A second edit of the same file replaces the earlier entry without
                        // checking it in.
                        if (documentsToWatch[fileName] != null)
                        {
                            documentsToWatch.Remove(fileName);
                        }
                        documentsToWatch.Add(fileName, wd);
                    }
                }
                catch (Exception ex)
                {
                    Log.Instance.HandleException(ex);
                }
            }
            finally
            {
                ResumeWatchDogThread();
            }
        }

        //--------------------------------------------------------------------
        private void UploadDocument(WatchData wd, char checkIn)
        {
            // Uploads the local file's bytes and passes checkIn through to the database call.
            string fileName = GetDocumentPath(wd.DOCUMENT_NAME);
            // The bytes are read from a .tmp copy, and the loop's monitor branch compares that
            // copy's write time with the file's to tell whether a save came after the last upload.
            File.Copy(fileName, fileName + ".tmp", true);
            FileStream fs = File.Open(fileName + ".tmp", FileMode.Open, FileAccess.Read, FileShare.None);
            byte[] buffer = new byte[fs.Length];
            fs.Read(buffer, 0, (int)fs.Length);
            fs.Close();
            DataLayer.Instance.UpdateTheDocument(wd.DOCUMENT_ID, buffer, checkIn);
        }
        //--------------------------------------------------------------------
        private void CheckInDocument(WatchData wd)
        {
            // Checks the document in without sending any bytes, so local changes are not uploaded.
            DataLayer.Instance.P_CHECK_DOCUMENT(wd.DOCUMENT_ID, "IN");
        }
        //--------------------------------------------------------------------
        public void PurgeFileFromTemp(string fullPath)
        {
        }
        #region WATCH DOG THREAD
        //--------------------------------------------------------------------
        private void thread_WatchDog()
        {
            //background thread doesn't need special exception handling
            //failed operations stays in watchList and will be attampted later again.
            //all exceptions are reported.

            try // only abortException is handled
            {
                // Each pass scans every watched file, and then the thread sleeps watchDogWait
                // milliseconds.
                while (watchDogCond)
                {
                    if (!SuspendWatchDog)
                    {
                        // The lock is held for the whole pass, including uploads, so
                        // StartDocumentView and StartDocumentEdit wait until the pass ends.
                        lock (documentsToWatch)
                        {
                            // The keys come from a clone because entries are removed inside the
                            // loop, and removing from a Hashtable while enumerating it would
                            // throw.
                            foreach (string fileName in ((Hashtable)documentsToWatch.Clone()).Keys)
                            {
                                try
                                {
                                    bool OnPollingExclusiveLock = IsFileOpenedExclusivly(fileName);
                                    FileInfo fileInfo = new FileInfo(fileName);
                                    // The first test covers an editor process that was known at
                                    // open and has now exited or gone. The second covers a file
                                    // that had no process but was locked at open and is now
                                    // unlocked. A file with neither a process nor a lock at open
                                    // meets neither test and stays in the monitor branch.
                                    WatchData aWatchData = (WatchData)documentsToWatch[fileName];
                                    //The ONLY state that is important to us
                                    //the process is no longer alive
                                    if ((aWatchData.OnOpenEditorProcessIsNull == false && (aWatchData.EditorProcess == null || aWatchData.EditorProcess.HasExited == true)) ||
                                      (aWatchData.OnOpenEditorProcessIsNull == true && OnPollingExclusiveLock == false && aWatchData.OnOpenExclusiveLock == true))
                                    {
                                        // A write after the file was opened means the user saved,
                                        // so upload with check-in; otherwise just check in
                                        // unchanged. (The creation time can not be set on every
                                        // platform, so it does not tell a save.)
                                        if (fileInfo.LastWriteTime > aWatchData.FirstOpenTime)
                                        {
                                            // Removed once uploaded; a failed upload stays in
                                            // the list and is tried again on the next pass.
                                            try
                                            {
                                                UploadDocument(aWatchData, (char)'Y');
                                                documentsToWatch.Remove(fileName);
                                                watchDogThread.ReportProgress(100, fileName + Log.Instance.GetClientMessage("Core-00076626"));
                                            }
                                            catch (Exception exc)
                                            {
                                                watchDogThread.ReportProgress(0, ErrorForm.FormatMessage(exc) + "\r\n\r\n" + fileName + Log.Instance.GetClientMessage("Core-00076878"));
                                            }
                                            // The file is restamped after success or failure.
                                            // After a failed upload, the new time is still later
                                            // than FirstOpenTime, so the next pass retries the
                                            // upload.
                                            DateTime openTime = DateTime.Now;
                                            File.SetCreationTime(fileName, openTime);
                                            File.SetLastWriteTime(fileName, openTime);
                                        }
                                        else
                                        {
                                            // The editor closed without writing, so the document
                                            // is only checked in and its entry dropped.
                                            CheckInDocument(aWatchData);
                                            documentsToWatch.Remove(fileName);
                                            watchDogThread.ReportProgress(100, fileName + Log.Instance.GetClientMessage("Core-00077241"));
                                        }
                                    }
                                    else //just monitor
                                    {
                                        // An intermediate save is uploaded without check-in while
                                        // the editor stays open. Before the first upload no .tmp
                                        // exists, and its LastWriteTime reads as the 1601 default,
                                        // so the first save after open is always uploaded.
                                        FileInfo temp_FileInfo = new FileInfo(fileName + ".tmp");
                                        if (fileInfo.LastWriteTime > aWatchData.FirstOpenTime
                                            && temp_FileInfo.LastWriteTime < fileInfo.LastWriteTime)
                                        {
                                            UploadDocument(aWatchData, (char)'N');
                                            watchDogThread.ReportProgress(100, fileName + Log.Instance.GetClientMessage("Core-00077715"));
                                        }
                                    }
                                }
                                catch (Exception exc)
                                {
                                    // Any other failure is reported with progress 0, the entry
                                    // stays, and the next pass evaluates it again.
                                    watchDogThread.ReportProgress(0, ErrorForm.FormatMessage(exc));
                                }
                            }
                        }
                    }
                    // Sleeps even while suspended, so suspension does not make the thread spin.
                    Thread.Sleep(watchDogWait);
                }
            }
            catch (ThreadAbortException)
            {
                // An abort only clears the loop flag; other exceptions escaping the loop end
                // DoWork.
                watchDogCond = false;
            }
        }
        //--------------------------------------------------------------------

        #endregion
    }
}
