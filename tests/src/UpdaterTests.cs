/*
 * Runs the updater as a separate process in a fresh temporary folder holding copies of its files,
 * and checks its effects from outside: windows by title, files on disk and running processes by
 * command line. Each test waits with a polling helper, and Dispose kills every process whose
 * command line contains the folder path before deleting the folder.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using AutoUpdater.Core;
using Xunit;

// The updater's three starts, run as the program itself under Mono against stubs/server.py
// (reached through http_proxy); its questions are answered with Enter through xdotool.
public class UpdaterTests : IDisposable
{
    readonly string dir = Path.Combine(Path.GetTempPath(), "updater-test-" + Guid.NewGuid().ToString("N"));

    public UpdaterTests()
    {
        Directory.CreateDirectory(dir);
        foreach (string f in new[] { "AutoUpdater.exe", "AutoUpdater.Core.dll", "ICSharpCode.SharpZipLib.dll", "VersionInfo.xml" })
        {
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, f), Path.Combine(dir, f));
        }
    }

    public void Dispose()
    {
        // pkill -f matches full command lines, so the clone and the main program started from this
        // folder are ended too.
        Run("pkill", "-f " + dir);
        Directory.Delete(dir, true);
    }

    static string Run(string file, string args)
    {
        using (Process p = Process.Start(new ProcessStartInfo(file, args) { UseShellExecute = false, RedirectStandardOutput = true }))
        {
            // Reading all output before WaitForExit keeps a full output pipe from stalling the
            // child.
            string output = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            return output;
        }
    }

    Process Updater(string args)
    {
        ProcessStartInfo info = new ProcessStartInfo("mono", "AutoUpdater.exe " + args) { UseShellExecute = false, WorkingDirectory = dir };
        // MONO_IOMAP=all makes Mono map backslash paths and ignore file-name case.
        info.EnvironmentVariables["MONO_IOMAP"] = "all";
        return Process.Start(info);
    }

    static void Until(Func<bool> condition)
    {
        // Polls every 100 ms for up to 300 tries, about 30 seconds, and fails if the condition
        // still doesn't hold.
        for (int i = 0; i < 300 && !condition(); i++)
        {
            Thread.Sleep(100);
        }
        Assert.True(condition());
    }

    // Waits for `count` visible windows titled `title` (a question box beside the update window
    // has the same title) and answers the newest with Enter, its default button Yes.
    static void AnswerYes(string title, int count)
    {
        Until(() => Array.FindAll(Run("xdotool", "search --onlyvisible --name . getwindowname %@").Split('\n'), t => t == title).Length == count);
        Run("xdotool", "key Return");
    }

    string Installed(string file)
    {
        string path = Path.Combine(dir, file);
        return File.Exists(path) ? File.ReadAllText(path) : "";
    }

    static string B64(string s)
    {
        return Convert.ToBase64String(Encoding.UTF8.GetBytes(s));
    }

    string UpdateArgs(string md5)
    {
        VersionInfo vi = VersionManger.GetServerVersionInfo();
        // The same argument line UpdateRun builds, with this folder as install target and the MD5
        // chosen by the test.
        return "update " + B64(vi.VersionNum) + " " + B64(vi.PackageUrl) + " " + B64(md5) + " " + B64(dir) + " " + B64(vi.PackageName) + " " + B64(vi.UpdateInfoDesc);
    }

    bool CloneStarted()
    {
        // A started clone lives in Update/<server MD5> under the folder, holds the core DLL and
        // runs as AutoUpdater.exe.update.
        string clone = Path.Combine(dir, "Update", VersionManger.GetServerVersionInfo().MD5);
        return File.Exists(Path.Combine(clone, "AutoUpdater.Core.dll")) && Run("pgrep", "-f " + clone + "/AutoUpdater.exe.update") != "";
    }

    [Fact]
    public void NoArgumentsAsksThenClonesAndStartsTheClone()
    {
        Process p = Updater("");
        AnswerYes("自动更新", 1);
        Until(() => p.HasExited);
        Until(CloneStarted);
    }

    [Fact]
    public void UpdateNowClonesWithoutAsking()
    {
        Process p = Updater("updatenow");
        // A newer version is there: no question holds the updater back.
        Until(() => p.HasExited);
        Until(CloneStarted);
    }

    [Fact]
    public void UpdateInstallsThePackageAndStartsTheMainProgram()
    {
        Process p = Updater(UpdateArgs(VersionManger.GetServerVersionInfo().MD5));
        Until(() => Installed("VersionInfo.xml").Contains("<VersionNum>1.1.0</VersionNum>"));
        AnswerYes("自动更新", 2);
        Until(() => p.HasExited);
        Assert.Equal(0, p.ExitCode);
        // The "." in the pgrep pattern is a regular-expression wildcard that matches the path
        // separator before the main program's name.
        Until(() => Run("pgrep", "-f " + dir + "." + AutoUpdateConfig.MainExeProcessName) != "");
        // No temp folder may be left in the install folder afterwards.
        Assert.False(Directory.Exists(Path.Combine(dir, "temp")));

        // A second check from the same folder finds the install up to date.
        Process again = Updater("");
        // After installing, a plain start finds nothing newer and asks about a forced update
        // instead.
        AnswerYes("强制更新", 1);
        Until(() => again.HasExited);
    }

    [Fact]
    public void PackageWithWrongMd5IsRefusedAndNotUnpacked()
    {
        Process p = Updater(UpdateArgs("00000000000000000000000000000000"));
        AnswerYes("自动更新", 2);
        Until(() => p.HasExited);
        Assert.Equal(0, p.ExitCode);
        // With a mismatched MD5 the installed version stays 1.0.0 and the main program file never
        // appears.
        Assert.Contains("<VersionNum>1.0.0</VersionNum>", Installed("VersionInfo.xml"));
        Assert.Equal("", Installed(AutoUpdateConfig.MainExeProcessName));
    }
}
