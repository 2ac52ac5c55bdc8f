/*
 * Finds and opens the serial port used by the program. GetSerialPortName asks WMI, through
 * GetHarewareInfo, for the Name of every Plug and Play device and takes the port name from the
 * parentheses of the first one containing "CH340". GetSerialPortNameEx is a separate lookup over
 * SerialPort.GetPortNames. InitCOM closes any previous port, configures a new one at 9600 baud, 8
 * data bits, no parity and one stop bit, attaches the main window's receive handler and opens it
 * through OpenPort; DenitCOM closes it. The port lives in the static mSerialPort field, shared by
 * all of these methods.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management;              //这个是使用了WMI必须引用的命名空间
using System.IO.Ports;
namespace comet
{
    public class UsartHelp
    {
        /// <summary>
        /// Shared port instance; it stays null until InitCOM finds a device name, and after Close
        /// it still holds the closed port.
        /// </summary>
        public static SerialPort mSerialPort = null;
        /// <summary>
        /// Set to true by GetSerialPortName when a CH340 device name is seen; that method does not
        /// reset it to false.
        /// </summary>
        public static bool ch340Flag =false;
        private static byte[] txbufToVioceOpen = { 0x55, 0x66, 0x13, 0x4C };
        private static byte[] txbufToVioceClose = { 0x55, 0x66, 0x12, 0x4C };
        /// <summary>硬件类型的枚举</summary>
        public enum HardwareEnum
        {
            // 主板
            Win32_Processor, // CPU 处理器
            Win32_PhysicalMemory, // 物理内存条
            Win32_Keyboard, // 键盘
            Win32_PointingDevice, // 点输入设备，包括鼠标。
            Win32_FloppyDrive, // 软盘驱动器
            Win32_DiskDrive, // 硬盘驱动器
            Win32_CDROMDrive, // 光盘驱动器
            Win32_BaseBoard, // 主板
            Win32_BIOS, // BIOS 芯片
            Win32_ParallelPort, // 并口
            Win32_SerialPort, // 串口
            Win32_SerialPortConfiguration, // 串口配置
            Win32_SoundDevice, // 多媒体设置，一般指声卡。
            Win32_SystemSlot, // 主板插槽 (ISA & PCI & AGP)
            Win32_USBController, // USB 控制器
            Win32_NetworkAdapter, // 网络适配器
            Win32_NetworkAdapterConfiguration, // 网络适配器设置
            Win32_Printer, // 打印机
            Win32_PrinterConfiguration, // 打印机设置
            Win32_PrintJob, // 打印机任务
            Win32_TCPIPPrinterPort, // 打印机端口
            Win32_POTSModem, // MODEM
            Win32_POTSModemToSerialPort, // MODEM 端口
            Win32_DesktopMonitor, // 显示器
            Win32_DisplayConfiguration, // 显卡
            Win32_DisplayControllerConfiguration, // 显卡设置
            Win32_VideoController, // 显卡细节。
            Win32_VideoSettings, // 显卡支持的显示模式。

            // 操作系统
            Win32_TimeZone, // 时区
            Win32_SystemDriver, // 驱动程序
            Win32_DiskPartition, // 磁盘分区
            Win32_LogicalDisk, // 逻辑磁盘
            Win32_LogicalDiskToPartition, // 逻辑磁盘所在分区及始末位置。
            Win32_LogicalMemoryConfiguration, // 逻辑内存配置
            Win32_PageFile, // 系统页文件信息
            Win32_PageFileSetting, // 页文件设置
            Win32_BootConfiguration, // 系统启动配置
            Win32_ComputerSystem, // 计算机信息简要
            Win32_OperatingSystem, // 操作系统信息
            Win32_StartupCommand, // 系统自动启动程序
            Win32_Service, // 系统安装的服务
            Win32_Group, // 系统管理组
            Win32_GroupUser, // 系统组帐号
            Win32_UserAccount, // 用户帐号
            Win32_Process, // 系统进程
            Win32_Thread, // 系统线程
            Win32_Share, // 共享
            Win32_NetworkClient, // 已安装的网络客户端
            Win32_NetworkProtocol, // 已安装的网络协议
            Win32_PnPEntity,//all device
        }
        /// <summary>
        /// 获取当前设备连接的串口名称,没有则返回为空字符串
        /// </summary>
        public static string GetSerialPortName()
        {
            string portName = "";
            // 取设备名列表
            string[] hadewareNameList = GetHarewareInfo(HardwareEnum.Win32_PnPEntity, "Name");
            if (hadewareNameList == null)
            {
                return portName;
            }
            foreach (string hadewareName in hadewareNameList)
            {
                // Names shorter than 5 characters are skipped before the substring search.
                if( hadewareName.Length >= 5 )
                { 
                   if (hadewareName.Contains("CH340") )
                   {
                       ch340Flag = true;
                       int i1 = hadewareName.IndexOf("(");  
                       int i2 = hadewareName.IndexOf(")");
                       // Worked example: for "USB-SERIAL CH340 (COM3)", i1 is 17 and i2 is 22, so
                       // Substring(18, 4) yields "COM3". Without a well-formed pair of parentheses
                       // the name stays empty, yet the loop still stops at this first match.
                       if (i1 >= 0 && i2 > i1)
                       {
                           portName =  hadewareName.Substring(i1+1,i2-i1-1);
                       }
                       break;
                   }
                }        
            }
            return portName;
        }

        /// <summary>
        /// 取硬件信息设备名列表，此方法为上方法提供基础服务
        /// </summary>
        /// <param name="hardType"></param>
        /// <param name="propKey"></param>
        /// <returns></returns>
        private static string[] GetHarewareInfo(HardwareEnum hardType, string propKey)
        {
            List<string> strs = new List<string>();
            try
            {
                // The enum member's name becomes the WMI class, so Win32_PnPEntity gives the query
                // "select * from Win32_PnPEntity".
                using (ManagementObjectSearcher searcher = new ManagementObjectSearcher("select * from " + hardType))
                {
                    var hardInfos = searcher.Get();
                    foreach (var hardInfo in hardInfos)
                    {
                        // Objects whose property is null are left out, so the array can be shorter
                        // than the number of objects found.
                        if (hardInfo.Properties[propKey].Value != null)
                        {
                            String strInfo = hardInfo.Properties[propKey].Value.ToString();
                            strs.Add(strInfo);
                        }
                    }
                }
                return strs.ToArray();
            }
            catch
            {
                return null;
            }
            finally
            {
                strs = null;
            }
        }


        /// <summary>
        /// 第二种获取串口名称的方法，为GetSerialPortName()方法的补充
        /// </summary>
        /// <returns>端口名称</returns>
        public static string GetSerialPortNameEx()
        {
            // Prefers the first port that is not COM1: with COM1 and COM4 it returns COM4, with
            // only COM1 it falls back to COM1, and with no ports it returns an empty string.
            string[] ComDevices = SerialPort.GetPortNames();
            if (ComDevices.Length<=0)
            {
                return "";
            }
            for (int i = 0; i < ComDevices.Length; i++)
            {
                if (ComDevices[i] != "COM1")
                {
                    return ComDevices[i];
                }
            }
            return ComDevices[0];
        }
        /// <summary>
        /// 初始化串口
        /// </summary>
        /// <param name="WIN"></param>
        /// <returns></returns>
        public static bool InitCOM(MainWindow WIN)
        {
            //there is data com,so close adn reopen
            if (mSerialPort != null)
            {
                // The old port is closed before the lookup; if no name is found, the method
                // returns false and mSerialPort keeps the closed port.
                mSerialPort.Close();
            }
            string name = GetSerialPortName();
            if (name == "")
            {   
                return false;
            }
           
            mSerialPort = new SerialPort();
            mSerialPort.BaudRate = 9600;//串口通信波特率设置
            mSerialPort.PortName = name;//串口7319USB0/1端口名;
            mSerialPort.DataBits = 8;//8数据位配置;
            mSerialPort.StopBits = StopBits.One;//1位停止位配置为一位;
            mSerialPort.Parity = Parity.None;//奇偶/校验方式

            // Received data goes to MainWindow.serialPort_DataReceived, and a threshold of 1
            // raises the event as soon as one byte is buffered.
            mSerialPort.DataReceived += new SerialDataReceivedEventHandler(WIN.serialPort_DataReceived);
            mSerialPort.ReceivedBytesThreshold = 1;
            mSerialPort.RtsEnable = true;
            return OpenPort();

        }

        public static void DenitCOM()
        {
            // Only closes the port; the object stays in mSerialPort.
            if (mSerialPort != null)
            {
                mSerialPort.Close();
            }
        }

        /// <summary>
        /// 打开第1个串口
        /// </summary>
        /// <returns></returns>
        public static bool OpenPort()
        {
            try
            {
                // Open failures are caught, so the outcome is read from IsOpen instead;
                // mSerialPort must already be assigned, as InitCOM does before calling here.
                mSerialPort.Open();
            }
            catch
            {
               
            }
            if (mSerialPort.IsOpen)
            {
                return true;
            }
            return false;
        }

    }
}
