/*
 * Form1 shows the update notes and a progress bar, and starts the package download when the form
 * loads. When the download completes, it checks the package's MD5, unzips the package into a
 * "temp" folder beside it, copies that folder over the package's own directory and deletes the
 * temp folder. It then offers to launch the main program and brings its window forward. Unless an
 * exception is thrown, every completion path ends the whole process with Environment.Exit.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using AutoUpdater.Core;
using System.IO;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Threading;
using System.Net;
using System.Security.Cryptography;

namespace AutoUpdater
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Native user32 call, used after launch to activate the main program's window.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern void SwitchToThisWindow(System.IntPtr hWnd, bool fAltTab);

        /// <summary>
        /// Expected hex MD5 of the package, compared ignoring case and surrounding whitespace; if
        /// it is null or empty, verification always fails.
        /// </summary>
        string fileMD5;

         public Form1(FileUpdater fileUpdater, string md5, string desc)
        {
            InitializeComponent();
            FileUpdater = fileUpdater;
            this.fileMD5 = md5;
            this.txt_updateInfo.Text = desc.Trim();
            
            // Starting the download from Load means it runs only after the constructor has stored
            // the checksum and the notes.
            this.Load += Form1_Load;
        }

        private void OnDownLoadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            // ProgressPercentage runs from 0 to 100, which matches the ProgressBar's default
            // Minimum and Maximum.
            this.progressBar.Value = e.ProgressPercentage;
        }                                    

        private void OnDownLoadProcessCompleted(object sender, AsyncCompletedEventArgs e)
        { 
            //校验更新包的MD5
            if (!IsPackageMD5Matched(FileUpdater.LocalTempPath, fileMD5))
            {
                MessageBox.Show("更新包校验失败！", "自动更新");
                Environment.Exit(0);
                return;
            }

            //解压到安装目录下的临时目录，再复制到安装目录
            string destPath = FileUpdater.LocalTempPath.Substring(0, FileUpdater.LocalTempPath.LastIndexOf(Path.DirectorySeparatorChar));
            string unzipPath = Path.Combine(destPath, "temp");
            if (!Directory.Exists(unzipPath))
            {
                Directory.CreateDirectory(unzipPath);
            }
            FileUpdater.UnZipFile(FileUpdater.LocalTempPath, unzipPath);
            CopyDirectory(unzipPath, destPath);
            Directory.Delete(unzipPath, true);

            if (MessageBox.Show("更新成功！是否立即启动？", "自动更新", MessageBoxButtons.YesNo) == DialogResult.No)
            {
                Environment.Exit(0);
                return;
            }

            ProcessStartInfo info = new ProcessStartInfo(destPath + "\\" + AutoUpdateConfig.MainExeProcessName);
            info.UseShellExecute = false;
            info.WorkingDirectory = destPath;
            Process.Start(info);

            //等待主程序启动后切换到其窗口
            int retry = 0;
            // Polls for the process at most 16 times, sleeping 100 ms between checks (about 1.5 s
            // in all), and activates the first match's main window.
            while (true)
            {
                Process[] processes = Process.GetProcessesByName(AutoUpdateConfig.MainProcessName);
                if (processes.Length > 0)
                {
                    IntPtr handle = processes[0].MainWindowHandle;
                    SwitchToThisWindow(handle, true);
                    break;
                }
                if (retry >= 15)
                {
                    break;
                }
                Thread.Sleep(100);
                retry++;
            }
            Environment.Exit(0);
        }

        private static bool IsPackageMD5Matched(string filePath, string expectedMD5)
        {
            if (string.IsNullOrEmpty(expectedMD5) || !File.Exists(filePath))
            {
                return false;
            }
            using (MD5 md5 = MD5.Create())
            using (FileStream stream = File.OpenRead(filePath))
            {
                // BitConverter produces "AB-CD-…"; removing the hyphens leaves 32 hex characters
                // to compare.
                string actual = BitConverter.ToString(md5.ComputeHash(stream)).Replace("-", "");
                return string.Equals(actual, expectedMD5.Trim(), StringComparison.OrdinalIgnoreCase);
            }
        }

        void Form1_Load(object sender, EventArgs e)
        {
            FileUpdater.DownLoad(OnDownLoadProgressChanged, OnDownLoadProcessCompleted);
        }

        public void CopyDirectory(string sourceDirName, string destDirName)
        {
            try
            {
                if (!Directory.Exists(destDirName))
                {
                    Directory.CreateDirectory(destDirName);
                    File.SetAttributes(destDirName, File.GetAttributes(sourceDirName));
                }
                // Adds a trailing separator so file and folder names can be appended by plain
                // concatenation.
                if (destDirName[destDirName.Length - 1] != Path.DirectorySeparatorChar)
                {
                    destDirName = destDirName + Path.DirectorySeparatorChar;
                }
                foreach (string file in Directory.GetFiles(sourceDirName))
                {
                    File.Copy(file, destDirName + Path.GetFileName(file), true);
                    // The copy overwrites existing files, then resets their attributes to Normal,
                    // which clears read-only flags.
                    File.SetAttributes(destDirName + Path.GetFileName(file), FileAttributes.Normal);
                }
                foreach (string dir in Directory.GetDirectories(sourceDirName))
                {
                    CopyDirectory(dir, destDirName + Path.GetFileName(dir));
                }
            }
            catch (Exception)
            {
                // Any failure is replaced by this generic message, and the original exception's
                // details are lost.
                throw new Exception("复制文件错误");
            }
        }

    }
}
