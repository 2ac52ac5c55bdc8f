/*
 * Checks an Aliyun OSS bucket for a newer program version and downloads files from it. A check
 * downloads ver.ini and device_list.txt into the user's Documents folder, requires the first
 * connected camera's VID/PID to appear in the device list when that list is not empty, reads the
 * remote version and compares it as a number with a local version. The two check methods differ
 * only in where the local version comes from: JALDEFEN.ini or the caller's string. Each check
 * rebuilds the shared deviceIdList and deletes both temporary files once the comparison has been
 * reached.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Aliyun.OSS;
using Aliyun.OSS.Util;
using JALDEFEN;

namespace update
{
    class OssHelper
    {
        /// <summary>
        /// Static and rebuilt at the start of every check, so after a call it holds the entries of
        /// the last device list that was read.
        /// </summary>
        public static List<string> deviceIdList = new List<string>();//可支持更新的设备ID集合

        public static bool Oss_DownloadSingleFile(string FileName, string downloadPath)
        {
            // Objects are read under the GpyUpdateFile/ prefix; for example "ver.ini" becomes the
            // key "GpyUpdateFile/ver.ini".
            string file = "GpyUpdateFile/" + FileName;
            try
            {
                // Deleting first matters because FileMode.OpenOrCreate does not truncate, so a
                // shorter download written over an old file would keep the old file's trailing
                // bytes.
                if(File.Exists(downloadPath))
                {
                    File.Delete(downloadPath);
                }

                // A new client is built on every call from the endpoint, key pair and bucket name
                // held in OssConfig.
                var client = new OssClient(OssConfig.endpoint, OssConfig.accessKeyId, OssConfig.accessKeySecret);

                var obj = client.GetObject(OssConfig.bucketName, file);

                using (var requestStream = obj.Content)
                {
                    byte[] buf = new byte[1024];
                    FileStream fs = File.Open(downloadPath, FileMode.OpenOrCreate);

                    int length = 0;
                    // Copies the object in 1024-byte chunks until Read returns 0, which marks the
                    // end of the stream.
                    while ((length = requestStream.Read(buf, 0, 1024)) != 0)
                    {
                        fs.Write(buf, 0, length);
                    }
                    fs.Close();
                }
            }
            catch (System.Exception ex)
            {
                // Any failure, whether connecting, a missing object or a file write error, gives
                // false and leaves no exception for the caller.
                return false;
            }
            return true;
        }
        /// <summary>
        /// True only when the connected device's VID/PID is listed in device_list.txt (or that list
        /// is empty) and the version in ver.ini is greater than CancleVersion in JALDEFEN.ini. Any
        /// download, parse or file error gives false.
        /// </summary>
        public static bool Oss_CheckHaveNewVersion(string verStr)
        {
            // Cleared first so entries from an earlier check cannot make a device match this time.
            deviceIdList.Clear();
            string remotVer = "0.0";
            string localVer = "0.0";

            string ver_tempIniPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments) + "\\vertemp.ini";
            string DeviceInfoTextTempPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments) + "\\device_list.txt";

            string str_OSSFilePath = "ver.ini";
            // ver.ini is downloaded before device_list.txt, and the check stops with false as soon
            // as either download fails.
            if(!Oss_DownloadSingleFile(str_OSSFilePath, ver_tempIniPath))
            {
                return false;
            }
            str_OSSFilePath = "device_list.txt";
            if(!Oss_DownloadSingleFile(str_OSSFilePath, DeviceInfoTextTempPath))
            {
                return false;
            }

            //先判断是否可以更新设备
            try
            {
                string allDeviceVidPidCode = "";
                using (StreamReader sr = new StreamReader(DeviceInfoTextTempPath))
                {
                    string line;
                    while ((line = sr.ReadLine()) != null)
                    {
                        // Lines are joined with no separator, so entries may be split across lines
                        // but must be divided by ';'; lines "A;B;" and "C" give "A;B;C", and a
                        // trailing ';' adds an empty entry.
                        allDeviceVidPidCode += line;
                    }
                    sr.Close();
                }
                // An empty device list skips the device check, so every device is allowed to
                // update.
                if (allDeviceVidPidCode != "")
                {
                    string[] deviceIdListSplit = allDeviceVidPidCode.Split(new char[] { ';' });
                    if (deviceIdListSplit != null)
                    {
                        for (int i = 0; i < deviceIdListSplit.Length; i++)
                        {
                            deviceIdList.Add(deviceIdListSplit[i]);
                        }
                    }
                    if(deviceIdList.Count <= 0)
                    {
                        return false;
                    }

                    bool isSame = false;
                    CameraHelp.GetDeviceCount();
                    // GetDeviceCount is called first and its result is ignored; only device index
                    // 0 is compared, by exact, case-sensitive string equality with each entry.
                    string currentVidPid = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(CameraHelp.GetDeviceVidPid(0));
                    for (int i = 0; i < deviceIdList.Count; i++)
                    {
                        if (deviceIdList[i] == currentVidPid)
                        {
                            isSame = true;
                            break;
                        }
                    }
                    if (isSame == false)
                    {
                        return false;
                    }
                }

                if (File.Exists(ver_tempIniPath))
                {
                    StringBuilder str_verbf = new StringBuilder(256);
                    // GetPrivateProfileString returns the number of characters copied, so 0 (key
                    // missing or empty) leaves remotVer at "0.0".
                    int i_result = CfgHandle.GetPrivateProfileString("SET", "version", "", str_verbf, 256, ver_tempIniPath);
                    if (i_result != 0)
                    {
                        remotVer = str_verbf.ToString();
                    }
                }
                else
                {
                    return false;
                }

                // If JALDEFEN.ini is missing, localVer stays "0.0", so any remote version above
                // 0.0 reports an update. If the file exists without CancleVersion, the check
                // returns false.
                string confPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonDocuments) + "\\JALDEFEN.ini";
                if (File.Exists(confPath))
                {
                    //当前运行版本
                    StringBuilder str_verbfx = new StringBuilder(256);
                    int i_resultx = CfgHandle.GetPrivateProfileString("SET", "CancleVersion", "", str_verbfx, 256, confPath);
                    if (i_resultx != 0)
                    {
                        localVer = str_verbfx.ToString();
                    }
                    else
                    {
                        return false;
                    }
                }

                // Versions are compared as doubles: "1.10" parses as 1.1 and counts as lower than
                // "1.9", and a value with two dots throws, which gives false. Parsing uses the
                // invariant culture, so '.' is always the decimal separator.
                double remtVerInt = System.Convert.ToDouble(remotVer, System.Globalization.CultureInfo.InvariantCulture);
                double localVerInt = System.Convert.ToDouble(localVer, System.Globalization.CultureInfo.InvariantCulture);

                // The temporary files are removed only after both versions have parsed; earlier
                // returns leave them in Documents, where the next download overwrites them.
                if (File.Exists(DeviceInfoTextTempPath))
                {
                    File.Delete(DeviceInfoTextTempPath);
                }
                if (File.Exists(ver_tempIniPath))
                {
                    File.Delete(ver_tempIniPath);
                }

                // For example remote "1.2" against local "1.1" gives true, while equal versions
                // give false.
                if (remtVerInt > localVerInt)
                {

                    return true;
                }
                return false;
            }
            catch (System.Exception ex)
            {
                return false;
            }
        }

        /// <summary>
        /// Works like Oss_CheckHaveNewVersion, but compares against the caller's verStr instead of
        /// JALDEFEN.ini. verStr must parse as a double.
        /// </summary>
        public static bool Oss_CheckHaveNewVersionEx(string verStr)
        {
            // Same steps as Oss_CheckHaveNewVersion up to the comparison, including the
            // device-list rule and the temporary files.
            deviceIdList.Clear();
            string remotVer = "0.0";

            string ver_tempIniPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments) + "\\vertemp.ini";
            string DeviceInfoTextTempPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments) + "\\device_list.txt";

            string str_OSSFilePath = "ver.ini";
            if(!Oss_DownloadSingleFile(str_OSSFilePath, ver_tempIniPath))
            {
                return false;
            }
            str_OSSFilePath = "device_list.txt";
            if(!Oss_DownloadSingleFile(str_OSSFilePath, DeviceInfoTextTempPath))
            {
                return false;
            }

            //先判断是否可以更新设备
            try
            {
                string allDeviceVidPidCode = "";
                using (StreamReader sr = new StreamReader(DeviceInfoTextTempPath))
                {
                    string line;
                    while ((line = sr.ReadLine()) != null)
                    {
                        allDeviceVidPidCode += line;
                    }
                    sr.Close();
                }
                if (allDeviceVidPidCode != "")
                {
                    string[] deviceIdListSplit = allDeviceVidPidCode.Split(new char[] { ';' });
                    if (deviceIdListSplit != null)
                    {
                        for (int i = 0; i < deviceIdListSplit.Length; i++)
                        {
                            deviceIdList.Add(deviceIdListSplit[i]);
                        }
                    }
                    if(deviceIdList.Count <= 0)
                    {
                        return false;
                    }

                    bool isSame = false;
                    CameraHelp.GetDeviceCount();
                    string currentVidPid = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(CameraHelp.GetDeviceVidPid(0));
                    for (int i = 0; i < deviceIdList.Count; i++)
                    {
                        if (deviceIdList[i] == currentVidPid)
                        {
                            isSame = true;
                            break;
                        }
                    }
                    if (isSame == false)
                    {
                        return false;
                    }
                }

                if (File.Exists(ver_tempIniPath))
                {
                    StringBuilder str_verbf = new StringBuilder(256);
                    int i_result = CfgHandle.GetPrivateProfileString("SET", "version", "", str_verbf, 256, ver_tempIniPath);
                    if (i_result != 0)
                    {
                        remotVer = str_verbf.ToString();
                    }
                }
                else
                {
                    return false;
                }

                // Unlike Oss_CheckHaveNewVersion, these parses use the current culture, so the
                // decimal separator follows the user's regional settings and a value that cannot
                // be parsed ends in false.
                double remtVerInt = System.Convert.ToDouble(remotVer);
                // A null verStr converts to 0, so then any remote version above 0 reports an
                // update.
                double localVerInt = System.Convert.ToDouble(verStr);

                if (File.Exists(DeviceInfoTextTempPath))
                {
                    File.Delete(DeviceInfoTextTempPath);
                }
                if (File.Exists(ver_tempIniPath))
                {
                    File.Delete(ver_tempIniPath);
                }

                if (remtVerInt > localVerInt)
                {
                    return true;
                }
                return false;
            }
            catch (System.Exception ex)
            {
                return false;
            }
        }
    }
}
