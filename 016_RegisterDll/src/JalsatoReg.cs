/*
 * Decides whether this machine is registered. Each overload builds a fingerprint from the CPU ID
 * and disk serial with MyGUIDHelper, joins it with an assembly UUID through
 * MyRegister.GUIDplusUUID, derives the expected code with MyRegister.GetRegisterCode, and compares
 * it with the "Key" value under a registry subkey named after the UUID. The parameterless overload
 * uses the executing assembly's Guid attribute under LocalMachine and compares the code itself;
 * the other takes the UUID, reads CurrentUser and compares a double MD5 hash. Any exception ends
 * in false.
 */
using System;
using Microsoft.Win32;
using RegisterDll.BLL;
using RegisterDll.RegHelper;

namespace RegisterDll
{
    /// <summary>
    /// 软件注册校验
    /// </summary>
    public static class JalsatoReg
    {
        #region IfReg
        /// <summary>
        /// 是否注册检测函数
        /// </summary>
        /// <returns></returns>
        public static bool IfReg()
        {
            try
            {
                #region 局部变量
                string cpuID = string.Empty;
                // This starting value is overwritten by GetHardDiskID before it is read.
                string hdID = "2020202057202d4443573343524635374a48584e"; //变量赋值
                string machineGUID = string.Empty;
                string GUIDplusUUID = string.Empty;
                #endregion
                #region 获取各项信息
                cpuID = Computer.GetCpuID();
                hdID = Computer.GetHardDiskID();
                machineGUID = MyGUIDHelper.GetMachineGUID(cpuID, hdID);
                // The formatted UUID feeds the hash, while the subkey path below uses the
                // unformatted Guid attribute text.
                string UUID = MyUUIDHelper.ChangeToFormat(ReadLagXml.GetUUID());
                GUIDplusUUID = MyRegister.GUIDplusUUID(MyGUIDHelper.GUIDToString(machineGUID), UUID);
                #endregion

                #region 读取注册
                // The view follows OS bitness, so a 32-bit process on 64-bit Windows reads the
                // 64-bit registry rather than the WOW6432Node view.
                RegistryKey myRegedit = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, Environment.Is64BitOperatingSystem ? RegistryView.Registry64 : RegistryView.Registry32);
                // Opened for writing, which needs write access to LocalMachine; a denied open or a
                // missing subkey (null, then GetValue throws) falls into the catch and returns
                // false.
                RegistryKey reg_get = myRegedit.OpenSubKey("SOFTWARE\\JALSATO\\" + ReadLagXml.GetUUID(), true);
                string regist = reg_get.GetValue("Key", string.Empty).ToString();
                reg_get.Close();
                if (string.IsNullOrEmpty(regist))
                {
                    return false;
                }
                #endregion

                #region 读取密钥并校验
                string registKey;
                registKey = MyRegister.GetRegisterCode(GUIDplusUUID);
                // Ordinal, case-sensitive comparison: the stored value must equal the derived code
                // exactly.
                if (registKey != regist)
                {
                    return false;
                }
                #endregion
                return true;
            }
            catch (Exception)
            {
                return false;
            }

        }
        /// <summary>
        /// 指定程序集Guid检验注册函数
        /// </summary>
        /// <param name="UUID"></param>
        /// <returns></returns>
        public static bool IfReg(string UUID)
        {
            try
            {
                #region 局部变量
                string cpuID = string.Empty;
                string hdID = "2020202057202d4443573343524635374a48584e"; //变量赋值
                string machineGUID = string.Empty;
                string GUIDplusUUID = string.Empty;
                #endregion

                #region 获取各项信息
                cpuID = Computer.GetCpuID();
                hdID = Computer.GetHardDiskID();
                machineGUID = MyGUIDHelper.GetMachineGUID(cpuID, hdID);
                string UUID_format = MyUUIDHelper.ChangeToFormat(UUID);
                GUIDplusUUID = MyRegister.GUIDplusUUID(MyGUIDHelper.GUIDToString(machineGUID), UUID_format);
                #endregion

                #region 读取注册
                RegistryKey myRegedit = RegistryKey.OpenBaseKey(RegistryHive.CurrentUser, Environment.Is64BitOperatingSystem ? RegistryView.Registry64 : RegistryView.Registry32);
                myRegedit = myRegedit.OpenSubKey("SOFTWARE\\JALSATO\\" + UUID);
                string regist = myRegedit.GetValue("Key", string.Empty).ToString();
                myRegedit.Close();
                if (string.IsNullOrEmpty(regist))
                {
                    return false;
                }
                #endregion

                #region 读取密钥并校验
                string registKey;
                string regMD5;
                registKey = MyRegister.GetRegisterCode(GUIDplusUUID);
                // The stored value is MD5 applied twice to the code, so the registry holds the
                // hash, not the code; its text must match GetMD5Hash output exactly.
                regMD5 = MyMD5Helper.GetMD5Hash(MyMD5Helper.GetMD5Hash(registKey));
                if (regMD5 != regist)
                {
                    return false;
                }
                #endregion
                return true;
            }
            catch (Exception)
            {
                return false;
            }

        }
        #endregion //IfReg
    }
}
