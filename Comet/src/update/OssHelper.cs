/*
 * Decides whether an update should be offered by downloading a version file and a device list from
 * an OSS bucket into the user's Documents folder. Both check methods fetch these through
 * Oss_DownloadSingleFile. They then require the first camera's VID/PID string to appear in the
 * list, when the list is not empty. Finally they compare the downloaded version either against a
 * cancelled version stored in comet.ini or against a version the caller passes in. The shared
 * static deviceIdList is cleared and refilled on each check, and any exception along the way
 * yields false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Aliyun.OSS;
using System.IO;
using System.Runtime.InteropServices;
using System.Globalization;
using comet;

namespace update
{
    class OssHelper
    {
        /// <summary>
        /// Filled from the downloaded device list by the check methods and cleared at the start of
        /// each call, so it reflects only the latest check.
        /// </summary>
        public static List<string> deviceIdList = new List<string>();

        /// <summary>
        /// Fetches the object GpyUpdateFile/FileName from the configured bucket and writes it to
        /// downloadPath, returning false if any step throws.
        /// </summary>
        public static bool Oss_DownloadSingleFile(string FileName, string downloadPath)
        {
            string objectName = $"GpyUpdateFile/{FileName}";
            try
            {
                // The old file is removed first because FileMode.OpenOrCreate does not truncate,
                // so a shorter download would otherwise leave trailing bytes of the previous file.
                if (File.Exists(downloadPath))
                {
                    File.Delete(downloadPath);
                }
                var client = new OssClient(OssConfig.endpoint, OssConfig.accessKeyId, OssConfig.accessKeySecret);
                var xxCloudFile = client.GetObject(OssConfig.bucketName, objectName);
                using (Stream stream = xxCloudFile.Content)
                {
                    byte[] buffer = new byte[1024];

                    FileStream fs = File.Open(downloadPath, FileMode.OpenOrCreate);
                    int actual = 0;
                    //最后int actual 记录当前读取的文件数据长度，当读取完成后，actual = 0，就跳出循环
                    while ((actual = stream.Read(buffer, 0, 1024)) != 0)
                    {
                        //写入
                        fs.Write(buffer, 0, actual);
                    }
                    fs.Close();
                }
            }
            catch (Exception)
            {
                return false;

            }
            return true;
        }

        /// <summary>
        /// Returns true when the version in the downloaded NewVer.ini is greater than the
        /// CancleVersion stored in comet.ini and the attached device passes the device-list check.
        /// </summary>
        public static bool Oss_CheckHaveNewVersion(string verStr)
        {
            deviceIdList.Clear();

            string localVer = "0.0";
            string nowCancleVer = "0.0";
            // Both downloads land in the user's Documents folder and are deleted again only after
            // both versions have been parsed.
            string verPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\vertemp.ini";
            string deviceFilePath = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\device_list.txt";
            string downloadStr = "NewVer.ini";
            if (!Oss_DownloadSingleFile(downloadStr, verPath))
            {
                return false;
            }
            downloadStr = "device_list.txt";
            if (!Oss_DownloadSingleFile(downloadStr, deviceFilePath))
            {
                return false;
            }

            try
            {
                string deviceidCloud = "";
                using (System.IO.StreamReader file1 = new StreamReader(deviceFilePath))
                {
                    string line;
                    // Lines are joined without any separator, so entries must be separated by ';'
                    // even across lines: the lines "A;B" and "C;" give "A;BC;", which splits into
                    // "A", "BC" and an empty entry.
                    while ((line = file1.ReadLine()) != null)
                    {
                        deviceidCloud += line;
                    }
                    file1.Close();
                }
                // An empty device list skips the device check entirely and lets any device through
                // to the version comparison.
                if (deviceidCloud != "")
                {
                    string[] str1 = deviceidCloud.Split(';');

                    if (str1 != null)
                    {
                        for (int i = 0; i < str1.Length; i++)
                        {
                            deviceIdList.Add(str1[i]);
                        }
                    }
                    if (deviceIdList.Count <= 0)
                    {
                        return false;
                    }
                    bool haveDeviceId = false;
                    int deviceCount = CameraHelp.GetDeviceCount();
                    // Only the device at index 0 is compared, and its VID/PID string must equal a
                    // list entry exactly, including case and whitespace.
                    IntPtr pText1 = CameraHelp.GetDeviceVidPid(0);
                    string strInfo = Marshal.PtrToStringAnsi(pText1);

                    for (int i = 0; i < deviceIdList.Count; i++)
                    {
                        if(deviceIdList[i] == strInfo)
                        {
                            haveDeviceId = true;
                            break;
                        }
                    }
                    if (haveDeviceId == false)
                    {
                        return false;
                    }
                }

                if (File.Exists(verPath))
                {
                    StringBuilder temp = new StringBuilder(256);
                    // If the version key is missing or empty the call returns 0 and the default
                    // "0.0" remains, which is not greater than the default cancelled version.
                    int i = CfgHandle.GetPrivateProfileString("SET", "version", "", temp, 256, verPath);
                    if (i != 0)
                        localVer = temp.ToString();

                }
                else
                {
                    return false;
                }
                //把取消更新信息读取出来
                string cancleVerPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\comet.ini";
                // Without comet.ini the cancelled version stays "0.0", so any positive downloaded
                // version counts as new; if the file exists but lacks CancleVersion, the check
                // fails.
                if (File.Exists(cancleVerPath))
                {
                    StringBuilder temp = new StringBuilder(256);
                    int i = CfgHandle.GetPrivateProfileString("SET", "CancleVersion", "", temp, 256, cancleVerPath);
                    if (i != 0)
                        nowCancleVer = temp.ToString();
                    else
                        return false;
                }

                // Versions are compared as decimals under the invariant culture, so '.' is always
                // the decimal separator and "1.10" equals 1.1. A non-numeric value throws and ends
                // up as false.
                double tempLoacl = Convert.ToDouble(localVer, CultureInfo.InvariantCulture);
                double tempCancle = Convert.ToDouble(nowCancleVer, CultureInfo.InvariantCulture);

                // The temporary files are removed only on this path, after both values have
                // parsed.
                if(File.Exists(deviceFilePath))
                {
                    File.Delete(deviceFilePath);
                }
                if (File.Exists(verPath))
                {
                    File.Delete(verPath);
                }
                // For example, a downloaded 2.1 against a cancelled 2.0 returns true, while 2.0
                // against 2.0 returns false.
                if (tempLoacl > tempCancle)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception)
            {
                return false;
            }


        }

        /// <summary>
        /// Follows the same download and device-check flow as Oss_CheckHaveNewVersion, but compares
        /// the downloaded version against verStr instead of the cancelled version from comet.ini.
        /// </summary>
        public static bool Oss_CheckHaveNewVersionEx(string verStr)
        {
            deviceIdList.Clear();

            string localVer = "0.0";
            string verPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\vertemp.ini";
            string deviceFilePath = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\device_list.txt";
            string downloadStr = "NewVer.ini";
            if (!Oss_DownloadSingleFile(downloadStr, verPath))
            {
                return false;
            }
            downloadStr = "device_list.txt";
            if (!Oss_DownloadSingleFile(downloadStr, deviceFilePath))
            {
                return false;
            }

            try
            {
                string deviceidCloud = "";
                using (StreamReader file1 = new StreamReader(deviceFilePath))
                {
                    string line;
                    while ((line = file1.ReadLine()) != null)
                    {
                        deviceidCloud += line;
                    }
                    file1.Close();
                }
                if (deviceidCloud != "")
                {
                    string[] str1 = deviceidCloud.Split(';');

                    if (str1 != null)
                    {
                        for (int i = 0; i < str1.Length; i++)
                        {
                            deviceIdList.Add(str1[i]);
                        }
                    }
                    if (deviceIdList.Count <= 0)
                    {
                        return false;
                    }
                    bool haveDeviceId = false;
                    int deviceCount = CameraHelp.GetDeviceCount();
                    IntPtr pText1 = CameraHelp.GetDeviceVidPid(0);
                    string strInfo = Marshal.PtrToStringAnsi(pText1);

                    for (int i = 0; i < deviceIdList.Count; i++)
                    {
                        if (deviceIdList[i] == strInfo)
                        {
                            haveDeviceId = true;
                            break;
                        }
                    }
                    if (haveDeviceId == false)
                    {
                        return false;
                    }
                }

                if (File.Exists(verPath))
                {
                    StringBuilder temp = new StringBuilder(256);
                    int i = CfgHandle.GetPrivateProfileString("SET", "version", "", temp, 256, verPath);
                    if (i != 0)
                        localVer = temp.ToString();

                }
                else
                {
                    return false;
                }

                // As in the other check, a missing version key leaves "0.0" here, and non-numeric
                // text throws and yields false.
                double tempLoacl = Convert.ToDouble(localVer, CultureInfo.InvariantCulture);
                // verStr must parse as a number under the invariant culture; otherwise the exception
                // makes the method return false.
                double tempVerExs = Convert.ToDouble(verStr, CultureInfo.InvariantCulture);

                if (File.Exists(deviceFilePath))
                {
                    File.Delete(deviceFilePath);
                }
                if (File.Exists(verPath))
                {
                    File.Delete(verPath);
                }
                // True only when the downloaded version is strictly greater, e.g. 1.3 against
                // verStr "1.2"; a downloaded "1.20" parses as 1.2 and so counts as equal,
                // returning false.
                if (tempLoacl > tempVerExs)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

    }
}
