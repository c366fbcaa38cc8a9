/*
 * Reads hardware identifiers through WMI: the processor ID and a disk serial number, both as
 * trimmed strings. JalsatoReg passes GetCpuID and GetHardDiskID to MyGUIDHelper.GetMachineGUID, so
 * any change to what they return changes the machine fingerprint derived from them.
 * GetHardDiskID_old queries a different WMI class for the disk serial. Version returns a fixed
 * string.
 */
using System;
using System.Management;

namespace RegisterDll
{
    public class Computer
    {
        private static string _version = "V1.0";

        public static string Version
        {
            get { return _version; }
        }

        #region GetCpuID
        /// <summary>
        /// 获取电脑CPU码
        /// </summary>
        /// <returns></returns>
        public static string GetCpuID()
        {
            try
            {
                string cpu = string.Empty;
                ManagementClass managementClass = new ManagementClass("Win32_Processor");
                ManagementObjectCollection mn = managementClass.GetInstances();
                // Only the first Win32_Processor instance is read; with none the result stays
                // empty, and a null ProcessorId throws from ToString.
                foreach (ManagementObject m in mn)
                {
                    cpu = m.Properties["ProcessorId"].Value.ToString().Trim();
                    break;
                }
                mn = null;
                managementClass = null;
                return cpu;
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }
        #endregion //获取电脑CPU码

        #region GetHardDiskID
        /// <summary>
        /// 获取硬盘ID(old)
        /// </summary>
        /// <returns></returns>
        public static string GetHardDiskID_old()
        {
            try
            {
                string hd = string.Empty;
                ManagementObjectSearcher mos = new ManagementObjectSearcher("SELECT * FROM Win32_PhysicalMedia");
                // Takes the SerialNumber of the first Win32_PhysicalMedia row only; an empty
                // result set returns an empty string.
                foreach (ManagementObject mo in mos.Get())
                {
                    hd = mo["SerialNumber"].ToString().Trim();
                    break;
                }
                return hd;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// 获取硬盘ID
        /// </summary>
        /// <returns></returns>
        public static string GetHardDiskID()
        {
            try
            {
                string hd = string.Empty;
                ManagementClass managementClass = new ManagementClass("Win32_DiskDrive");
                ManagementObjectCollection mn = managementClass.GetInstances();
                foreach (ManagementObject m in mn)
                {
                    // Only the drive whose WMI Index is 0 is used; if no drive has that index the
                    // result is an empty string. Trim removes surrounding whitespace from the
                    // serial.
                    if (m.Properties["Index"].Value.ToString().Equals("0"))
                    {
                        hd = m.Properties["SerialNumber"].Value.ToString().Trim();
                        break;
                    }
                }
                mn = null;
                managementClass = null;
                return hd;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion //获取硬盘ID

    }
}
