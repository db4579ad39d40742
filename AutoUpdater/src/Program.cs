/*
 * Runs in one of three ways chosen by the first argument. With none, it reads the server's version
 * info and asks whether to update, offering a forced update when nothing newer exists; "updatenow"
 * does the same but asks only in that up-to-date case. Either way UpdateRun stops the main
 * program, clones the updater and starts the clone with "update" followed by Base64 fields. The
 * "update" start decodes those fields and shows Form1 with a FileUpdater for the package, the
 * package MD5 and the description.
 */
using System;
using System.Text;
using System.Windows.Forms;
using AutoUpdater.Core;
using System.Diagnostics;

namespace AutoUpdater
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            if (args.Length == 0)
            {
                VersionInfo vi = VersionManger.GetServerVersionInfo();
                if (!VersionManger.HasNewVersion())
                {
                    if (MessageBox.Show("本程序已经是最新版本，是否强制更新？", "强制更新", MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        UpdateRun(vi);
                    }
                }
                else
                {
                    if (MessageBox.Show($"发现新的版本{vi.VersionNum}，是否自动更新？", "自动更新", MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        UpdateRun(vi);
                    }
                }
            }
            else if (args[0] == "update")
            {
                //重开启AutoUpdater下载更新包,且只更新新的版本，不再判断最新版本
                try
                { 
                    // Each field arrives as Base64 of UTF-8, so paths or descriptions with spaces
                    // or non-ASCII text stay one space-free argument; fewer than six arguments
                    // throws IndexOutOfRangeException, which the catch below shows in a message
                    // box.
                    string localVersion = Encoding.UTF8.GetString(Convert.FromBase64String(args[1])).Trim();
                    //----压缩包文件服务器路径
                    string updateServerZipFilePath = Encoding.UTF8.GetString(Convert.FromBase64String(args[2]));  
                    //---获取压缩包的md5
                    string fileMD5 = Encoding.UTF8.GetString(Convert.FromBase64String(args[3]));
                    //解压后放的地方
                    string destPath = Encoding.UTF8.GetString(Convert.FromBase64String(args[4])); 
                    //压缩包名                
                    string packageName = Encoding.UTF8.GetString(Convert.FromBase64String(args[5]));
                    //更新描述                  
                    string desc = args.Length > 6 ? Encoding.UTF8.GetString(Convert.FromBase64String(args[6])) : "";

                    // FileUpdater gets the server path and a local file path made of the
                    // destination folder joined with the package name, e.g. /app and p.zip give
                    // /app/p.zip.
                    FileUpdater UpdaterNew = new FileUpdater()
                    {
                        ServerZipFilePath = updateServerZipFilePath,
                        LocalTempPath = System.IO.Path.Combine(destPath, packageName)
                    };
                    // Both calls come before Form1 is created, as
                    // SetCompatibleTextRenderingDefault must run before the first window exists.
                    Application.EnableVisualStyles();
                    Application.SetCompatibleTextRenderingDefault(false);
                    Application.Run(new Form1(UpdaterNew, fileMD5, desc));
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }
            else if (args[0] == "updatenow")
            {
                try
                { 
                    VersionInfo vi = VersionManger.GetServerVersionInfo();
                    if (!VersionManger.HasNewVersion())
                    {
                        if (MessageBox.Show("本程序已经是最新版本，是否强制更新？", "强制更新", MessageBoxButtons.YesNo) == DialogResult.Yes)
                        {
                            UpdateRun(vi);
                        }
                    }
                    else
                    {
                        // Unlike the start without arguments, a newer version is installed without
                        // asking.
                        UpdateRun(vi);
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }
        }

        private static void UpdateRun(VersionInfo serverVersionInfo)
        { 
            ProcessHelper.KillProcess(AutoUpdateConfig.MainProcessName);
            // CloneSelf is given the server package's MD5 and returns the path of the copied
            // updater that is started below.
            string destSelfFile = FileUpdater.CloneSelf(serverVersionInfo.MD5);

            ProcessStartInfo info = new ProcessStartInfo(destSelfFile);
            info.UseShellExecute = false;
            info.WorkingDirectory = destSelfFile.Substring(0, destSelfFile.LastIndexOf(System.IO.Path.DirectorySeparatorChar));

            // The install folder is two levels above the clone's folder: for a clone at
            // /app/Update/abc/AutoUpdater.exe.update the working directory is /app/Update/abc,
            // this line gives /app/Update and the next /app.
            string destPath = info.WorkingDirectory.Substring(0, info.WorkingDirectory.LastIndexOf(System.IO.Path.DirectorySeparatorChar));
            destPath = destPath.Substring(0, destPath.LastIndexOf(System.IO.Path.DirectorySeparatorChar));

            // Arguments follow the order the "update" branch reads back: version, package URL,
            // MD5, install folder, package name, then the description, left empty when there is
            // none so the receiver uses an empty description.
            info.Arguments = "update " + Convert.ToBase64String(Encoding.UTF8.GetBytes(serverVersionInfo.VersionNum)) + " " + Convert.ToBase64String(Encoding.UTF8.GetBytes(serverVersionInfo.PackageUrl)) + " " + Convert.ToBase64String(Encoding.UTF8.GetBytes(serverVersionInfo.MD5)) + " " + Convert.ToBase64String(Encoding.UTF8.GetBytes(destPath)) + " " + Convert.ToBase64String(Encoding.UTF8.GetBytes(serverVersionInfo.PackageName)) + " " + (string.IsNullOrEmpty(serverVersionInfo.UpdateInfoDesc) ? "" : Convert.ToBase64String(Encoding.UTF8.GetBytes(serverVersionInfo.UpdateInfoDesc)));
            // Start does not wait, so Main returns and this process ends while the clone carries
            // on.
            Process.Start(info);
        }

    }
}
