/*
 * Handles the checking half of a self-updater and the steps around it. VersionManger reads the
 * installed VersionInfo XML from disk and the published one over HTTP, using AutoUpdateConfig's
 * paths, and caches both in static fields for the rest of the process. HasNewVersion compares them
 * segment by segment. FileUpdater downloads the package to a temp path, copies the updater's own
 * binaries into a folder named after the package hash, and extracts the zip. ProcessHelper ends
 * running instances of a process by name.
 */
using System;
using System.ComponentModel;
using System.Net;
using System.IO;
using System.Xml;
using System.Security.Cryptography;
using System.Reflection;
using ICSharpCode.SharpZipLib.Zip;
using System.Diagnostics;

namespace AutoUpdater.Core
{
   public class VersionManger
    {
       /// <summary>
       /// Static caches filled on first load and never cleared, so each version file is read at
       /// most once per process.
       /// </summary>
       private static VersionInfo serverVersionInfo;
       private static VersionInfo localVersionInfo;
       /// <summary>
       /// Compares the raw strings, so "1.2" and "1.2.0" count as different; both caches must
       /// already be filled or this throws.
       /// </summary>
       public static bool VersionSame()
       {
           return serverVersionInfo.VersionNum == localVersionInfo.VersionNum;
       }
       /// <summary>
       /// Loads whichever side is not cached yet, so the first call performs network and disk I/O.
       /// </summary>
       public static bool HasNewVersion()
       {
           if (serverVersionInfo == null)
           {

               GetServerVersionInfo();
           }
           if (localVersionInfo == null) GetLocalVersionInfo();
           // Each dot-separated segment must parse as an int or int.Parse throws FormatException.
           string[] serverArray = serverVersionInfo.VersionNum.Split(new char[] { '.' });
           string[] localArray = localVersionInfo.VersionNum.Split(new char[] { '.' });
           // Walks the server segments numerically, so server "1.2.10" beats local "1.2.9" because
           // 10 > 9. Server "1.2.1" against local "1.2" is true through the extra-segment branch,
           // while "1.2.0" against "1.2" is false.
           for (int j = 0; j < serverArray.Length; j++)
           {
               if (j < localArray.Length)
               {
                   if (int.Parse(serverArray[j]) > int.Parse(localArray[j]))
                   {
                       return true;
                   }
                   else if (int.Parse(serverArray[j]) < int.Parse(localArray[j]))
                   {
                       return false;
                   }
               }
               else if (int.Parse(serverArray[j]) > 0)
               {
                   return true;
               }
           }
           // Every segment matched, or the local version has extra segments (local "1.2.1" against
           // server "1.2"), so no update is reported.
           return false;
       }
       public static VersionInfo GetServerVersionInfo()
       {
           if (serverVersionInfo == null)
           {
               string serverVersionFilePath = AutoUpdateConfig.ServerVersionFilePath;
               WebClient wc = new WebClient();
               byte[] download = wc.DownloadData(new Uri(serverVersionFilePath));
               MemoryStream ms = new MemoryStream(download);
               XmlDocument doc = new XmlDocument();
               // A null resolver keeps the loader from fetching external DTDs or entities the
               // document refers to.
               doc.XmlResolver = null;
               doc.Load(ms);              
               VersionInfo info = new VersionInfo();
               // Each element is required, since a missing one makes SelectSingleNode return null
               // and the InnerText access throws.
               XmlNode server = doc.SelectSingleNode("VersionInfo");
               info.VersionNum = server.SelectSingleNode("VersionNum").InnerText;
               info.PackageUrl = server.SelectSingleNode("PackageUrl").InnerText;                    
               // bool.Parse accepts only "true" or "false", ignoring case, and throws on anything
               // else.
               info.PauseUpdate = bool.Parse(server.SelectSingleNode("PauseUpdate").InnerText);
               info.UpdateInfoDesc = server.SelectSingleNode("UpdateInfoDesc").InnerText;
               info.PackageName = server.SelectSingleNode("PackageName").InnerText;
               info.MD5 = server.SelectSingleNode("MD5").InnerText;
               serverVersionInfo = info;
           }
           return serverVersionInfo;
       }
       public static VersionInfo GetLocalVersionInfo()
       {
           if (localVersionInfo == null)
           {
               // The path comes from the current working directory at the time AutoUpdateConfig
               // was first touched.
               FileStream fs = File.OpenRead(AutoUpdateConfig.localVersionFilePath);             
               XmlDocument doc = new XmlDocument();
               doc.XmlResolver = null;
               doc.Load(fs);               
               fs.Close();
               VersionInfo info = new VersionInfo();
               XmlNode server = doc.SelectSingleNode("VersionInfo");
               info.VersionNum = server.SelectSingleNode("VersionNum").InnerText;
               info.PackageUrl = server.SelectSingleNode("PackageUrl").InnerText;
               info.PauseUpdate = bool.Parse(server.SelectSingleNode("PauseUpdate").InnerText);
               info.UpdateInfoDesc = server.SelectSingleNode("UpdateInfoDesc").InnerText;
               // PackageName is not read here, so it stays null in the local info.
               info.MD5 = server.SelectSingleNode("MD5").InnerText;

               localVersionInfo = info;
           }
           return localVersionInfo;
       }
    }
   public class ProcessHelper
   {
       /// <summary>
       /// Kills every process with that name, given without the ".exe" extension. It returns true
       /// whether or not any were found; a failed Kill throws instead.
       /// </summary>
       public static bool KillProcess(string processName)
       {
           Process[] processes = Process.GetProcessesByName(processName);
           if (processes.Length > 0)
           {
               foreach (Process m in processes)
               {
                   m.Kill();
               }
           }
           return true;
       }
   }
    public class VersionInfo
    {
        public string VersionNum
        { get; set; }

        public string UpdateInfoDesc
        { get; set; }

        public string PackageName
        { get; set; }

        public string PackageUrl
        { get; set; }

        public bool PauseUpdate
        { get; set; }

        public string MD5
        {
            get;
            set;
        }
    }

   public  static class AutoUpdateConfig
    {
        /// <summary>
        /// Defaults set once, on first use of the class; the setters can override them before the
        /// version files are loaded.
        /// </summary>
        static AutoUpdateConfig()
        {
            MainExeProcessName = "SEO排名大师.exe";
            MainProcessName = "SEO排名大师";
            localVersionFilePath = Environment.CurrentDirectory + "\\VersionInfo.xml";
            ServerVersionFilePath = "https://updates.example/seoranktools/VersionInfo.xml";
        }
        public static string MainExeProcessName
        { get; set; }

        public static string MainProcessName
        { get; set; }
        public static string localVersionFilePath
        { get; set; }

        public static string ServerVersionFilePath
        { get; set; }
    }
    public class  FileUpdater
    {
        public string ServerZipFilePath
        {
            get;
            set;
        }

        public string LocalTempPath
        {
            get;
            set;
        }
        /// <summary>
        /// Returns at once because the download runs asynchronously. Progress and completion arrive
        /// through the two handlers, so ServerZipFilePath and LocalTempPath must be set before the
        /// call.
        /// </summary>
        public void DownLoad(System.Net.DownloadProgressChangedEventHandler processChange,AsyncCompletedEventHandler processCompleted)
        {
            WebClient wb = new WebClient();
            wb.DownloadProgressChanged += processChange;
            wb.DownloadFileCompleted += processCompleted;
            wb.DownloadFileAsync(new Uri(ServerZipFilePath), LocalTempPath);           
        }
      
        /// <summary>
        /// Hashes the file's full contents, opened with ReadWrite sharing so another writer does
        /// not block the read.
        /// </summary>
        private string getMD5Hash(string pathName)
        {
            string strHashData = "";

            byte[] arrbytHashValue;
            System.IO.FileStream oFileStream = null;

            System.Security.Cryptography.MD5CryptoServiceProvider oMD5Hasher =
                   new System.Security.Cryptography.MD5CryptoServiceProvider();

            oFileStream = new System.IO.FileStream(pathName,
                   System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite);

            arrbytHashValue = oMD5Hasher.ComputeHash(oFileStream);
            oFileStream.Close();

            // BitConverter produces "AB-12-..." and removing the dashes leaves 32 uppercase hex
            // characters.
            strHashData = System.BitConverter.ToString(arrbytHashValue);
            strHashData = strHashData.Replace("-", "");
            return strHashData;

        }
        //克隆自身到更新文件夹
        public static string CloneSelf(string md5)
        {
           
            // Takes the directory part of the entry assembly's path, so "C:\App\AutoUpdater.exe"
            // gives "C:\App".
            string current = Assembly.GetEntryAssembly().Location.Substring(0, Assembly.GetEntryAssembly().Location.LastIndexOf(Path.DirectorySeparatorChar));
            string updatepath = Path.Combine(current, "Update");
            if (!Directory.Exists(updatepath))
            {
                Directory.CreateDirectory(updatepath);
            }
            // Each package hash gets its own subfolder, e.g. "C:\App\Update\<md5>".
            updatepath = Path.Combine(updatepath, md5);
            if (!Directory.Exists(updatepath))
            {
                Directory.CreateDirectory(updatepath);
            }
            var tempExePath = Path.Combine(updatepath, "AutoUpdater.exe");
            var dllpath = Path.Combine(updatepath, "ICSharpCode.SharpZipLib.dll");
            var corepath = Path.Combine(updatepath, "AutoUpdater.Core.dll");
            // Overwrites any earlier copies. The caller gets the path of the copied exe.
            File.Copy(Path.Combine(current,"AutoUpdater.exe"), tempExePath, true);
            File.Copy(Path.Combine(current, "ICSharpCode.SharpZipLib.dll"), dllpath, true);
            File.Copy(Path.Combine(current, "AutoUpdater.Core.dll"), corepath, true);
            return tempExePath;
        }
        //解压文件
        public static void UnZipFile(string zipFilePath, string targetDir)
        {
           
            FastZipEvents evt = new FastZipEvents();
            FastZip fz = new FastZip(evt);
            // An empty file filter extracts every entry into targetDir.
            fz.ExtractZip(zipFilePath, targetDir, "");
        }
    }
}
