/*
 * Shows a registration code tied to this machine and activates the product from a license file. On
 * construction, and again from the register button, the CPU and disk identifiers are combined with
 * the project GUID into a machine GUID, turned into a registration code and shown in
 * textBoxRegister, where the user can copy it. Activation reads a chosen .lic file and decodes it.
 * It accepts the file only if the double MD5 hash of the decoded text matches the double MD5 hash
 * of the code recomputed for this machine. On success it writes that hash under a per-project key
 * in the current user's registry and sets Result to true. The same derivation steps appear in
 * three methods, so they must change together or the shown code and the comparison will no longer
 * agree.
 */
using RegisterDll;
using RegisterDll.BLL;
using RegisterDll.RegHelper;
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.IO;
using Microsoft.Win32;
using VRFSelector.Common;

namespace VRFSelector.View.Dialog
{
    /// <summary>
    /// WinActivate.xaml 的交互逻辑
    /// </summary>
    public partial class WinActivate : BaseWindow
    {
        /// <summary>
        /// Starts as null, becomes false once the constructor has filled in the registration code,
        /// and becomes true only after a license has been accepted and written to the registry;
        /// callers can read it after the dialog closes.
        /// </summary>
        public bool? Result = null;
        /// <summary>
        /// Localizes the window and then computes the registration code right away, so it is
        /// visible as soon as the dialog opens. Result is set to false only after GetRegisterMac
        /// returns, so an exception it rethrows ends construction first.
        /// </summary>
        public WinActivate(string Language)
        {
            InitializeComponent();
            LanguageHelper.GetElement(this);
            GetRegisterMac();
            Result = false;
        }
        #region  窗体的请求授权方法
        /// <summary>
        /// Recomputes and redisplays the registration code using the same steps as GetRegisterMac.
        /// </summary>
        private void buttonRegister_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                //基础数据(合并在一块)
                string cpuID = String.Empty;
                string hardDiskID = "2020202057202d4443573343524635374a48584e";
                string guid = string.Empty;
                string registerAll = string.Empty;
                //获取基础信息(cpuID,硬盘ID)
                cpuID = Computer.GetCpuID();
                // The disk ID and the CPU ID together feed the machine GUID, so the resulting code
                // changes if either hardware identifier changes.
                hardDiskID = Computer.GetHardDiskID();
                //获取GUID
                guid = MyGUIDHelper.GetMachineGUID(cpuID, hardDiskID);
                //注册基础信息
                string uuid = MyUUIDHelper.ChangeToFormat(PageCommon.GetProjectGuid());
                //基础信息转换，获取注册信息
                registerAll = MyRegister.GUIDplusUUID(MyGUIDHelper.GUIDToString(guid), uuid);
                //获取注册码
                textBoxRegister.Text = MyRegister.GetRegisterCode(registerAll);
            }
            catch (NullReferenceException ex)
            {
                // A null reference anywhere in the derivation chain shows message W18006 instead
                // of ending the dialog; every other exception type is rethrown.
                UserControls.UCMessgaeBoxAbout uc = UserControls.UCMessgaeBoxAbout.CreateDiolog(LanguageHelper.GetControlLanguage("W18006"));
                uc.ShowDialog();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 直接获取下方注册码
        /// </summary>
        private void GetRegisterMac()
        {
            // The decoded license text must equal the code produced here, so these steps must stay
            // identical to those in CompareRegister.
            try
            {
                //基础数据(合并在一块)
                string cpuID = String.Empty;
                string hardDiskID = "2020202057202d4443573343524635374a48584e";
                string guid = string.Empty;
                string registerAll = string.Empty;
                //获取基础信息(cpuID,硬盘ID)
                cpuID = Computer.GetCpuID();
                hardDiskID = Computer.GetHardDiskID();
                //获取GUID
                guid = MyGUIDHelper.GetMachineGUID(cpuID, hardDiskID);
                //注册基础信息
                string uuid = MyUUIDHelper.ChangeToFormat(PageCommon.GetProjectGuid());
                //基础信息转换，获取注册信息
                registerAll = MyRegister.GUIDplusUUID(MyGUIDHelper.GUIDToString(guid), uuid);
                //获取注册码
                textBoxRegister.Text = MyRegister.GetRegisterCode(registerAll);
            }
            catch (NullReferenceException ex)
            {
                UserControls.UCMessgaeBoxAbout uc = UserControls.UCMessgaeBoxAbout.CreateDiolog(LanguageHelper.GetControlLanguage("W18006"));
                uc.ShowDialog();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// 选择文件按钮
        /// </summary>
        private void buttonInput_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                System.Windows.Forms.OpenFileDialog dialog = new System.Windows.Forms.OpenFileDialog();
                dialog.ShowReadOnly = true;
                dialog.Filter = "(*.lic)|*.lic";
                dialog.Multiselect = false;
                string file = string.Empty;
                if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    file = dialog.FileName;
                }
                // Cancelling the dialog leaves file empty, which clears the path box; activation
                // then stops with message W18008.
                this.textBoxFilePath.Text = file;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// 按钮“确定激活”
        /// </summary>
        private void buttonActivation_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string licPath = this.textBoxFilePath.Text;
                // The checks run in a fixed order, and each one stops at the first failure with
                // its own message: an empty path gives W18008, a missing file gives W18009 and an
                // empty file gives W18010.
                if (string.IsNullOrEmpty(licPath))
                {
                    UserControls.UCMessgaeBoxAbout uc = UserControls.UCMessgaeBoxAbout.CreateDiolog(LanguageHelper.GetControlLanguage("W18008"));
                    uc.ShowDialog();
                    return;
                }
                if (!File.Exists(licPath))
                {
                    UserControls.UCMessgaeBoxAbout uc = UserControls.UCMessgaeBoxAbout.CreateDiolog(LanguageHelper.GetControlLanguage("W18009"));
                    uc.ShowDialog();
                    return;
                }
                string accredit = string.Empty;
                //读取许可文件信息
                using (FileStream fs = new FileStream(licPath, FileMode.Open, FileAccess.Read))
                {
                    using (StreamReader read = new StreamReader(fs))
                    {
                        // Trimming removes surrounding whitespace and line breaks, so a trailing
                        // newline in the file doesn't change the decoded result, and a file
                        // holding only whitespace counts as empty.
                        accredit = read.ReadToEnd().Trim();
                    }
                }
                if (string.IsNullOrEmpty(accredit))
                {
                    UserControls.UCMessgaeBoxAbout uc = UserControls.UCMessgaeBoxAbout.CreateDiolog(LanguageHelper.GetControlLanguage("W18010"));
                    uc.ShowDialog();
                    return;
                }
                //解析许可文件信息
                string checkID = RegisterDll.MyActivation.AnalyzeActivationCode(accredit);
                //文件有效性判断(比对)
                if (false == CompareRegister(checkID))
                {
                    // A code that doesn't match this machine shows W18007 and writes nothing to
                    // the registry.
                    UserControls.UCMessgaeBoxAbout uc = UserControls.UCMessgaeBoxAbout.CreateDiolog(LanguageHelper.GetControlLanguage("W18007"));
                    uc.ShowDialog();
                    return;
                }

                // Chooses the 64-bit registry view on 64-bit Windows and the 32-bit view
                // otherwise, so the key lands in the same place whether the process runs as 32 or
                // 64 bit.
                RegistryKey root = RegistryKey.OpenBaseKey(
                                 RegistryHive.CurrentUser,
                                 Environment.Is64BitOperatingSystem ? RegistryView.Registry64 : RegistryView.Registry32
                                  );
                // Creates the key if it doesn't exist; the last path segment is the project GUID,
                // so each project keeps its own activation record.
                root.CreateSubKey(@"SOFTWARE\JALSATO\" + PageCommon.GetProjectGuid());
                RegistryKey key = root.OpenSubKey(@"SOFTWARE\JALSATO\" + PageCommon.GetProjectGuid(), true);
                // Stores the double MD5 hash of the decoded code rather than the code itself,
                // computed the same way as the import value in CompareRegister.
                key.SetValue("Key", MyMD5Helper.GetMD5Hash(MyMD5Helper.GetMD5Hash(checkID)));
                key.Close();

                UserControls.UCMessgaeBoxAbout uc1 = UserControls.UCMessgaeBoxAbout.CreateDiolog(LanguageHelper.GetControlLanguage("W18005"));
                uc1.ShowDialog();
                // Set before RegAlready and Close, so the caller sees true even though the window
                // closes immediately after.
                Result = true;

                RegAlready();
                this.Close();
            }
            catch (Exception ex)
            {
                // Any failure while reading, decoding or writing the registry shows the same
                // W18007 message as a code mismatch.
                UserControls.UCMessgaeBoxAbout uc = UserControls.UCMessgaeBoxAbout.CreateDiolog(LanguageHelper.GetControlLanguage("W18007"));
                uc.ShowDialog();
            }
        }
        #region 判断方法
        /// <summary>
        /// 比对 
        /// </summary>
        /// <param name="checkID">许可文件解析出的激活码</param>
        /// <returns></returns>
        private bool CompareRegister(string checkID)
        {
            // Recomputes this machine's registration code and hashes both it and checkID with MD5
            // twice before comparing them. If checkID is exactly the string shown in
            // textBoxRegister, both hashes are equal and the method returns true. Any exception,
            // including a failure to read a hardware identifier, returns false.
            try
            {
                //基础数据(合并在一块)
                string cpuID = String.Empty;
                string hardDiskID = "2020202057202d4443573343524635374a48584e";
                string guid = string.Empty;
                string registerAll = string.Empty;
                //获取基础信息(cpuID,硬盘ID)
                cpuID = Computer.GetCpuID();
                hardDiskID = Computer.GetHardDiskID();
                //获取GUID
                guid = MyGUIDHelper.GetMachineGUID(cpuID, hardDiskID);
                //注册基础信息
                string uuid = MyUUIDHelper.ChangeToFormat(PageCommon.GetProjectGuid());
                //基础信息转换，获取注册信息
                registerAll = MyRegister.GUIDplusUUID(MyGUIDHelper.GUIDToString(guid), uuid);
                //获取注册码
                string regComputer = MyRegister.GetRegisterCode(registerAll);
                //用于比较的本地激活码(密文)
                string local = MyMD5Helper.GetMD5Hash(MyMD5Helper.GetMD5Hash(regComputer));
                //导入的激活码(密文)
                string import = MyMD5Helper.GetMD5Hash(MyMD5Helper.GetMD5Hash(checkID));

                if (local != import)
                {
                    return false;
                }

                return true;
            }
            catch (Exception ex)
            {
                return false;
            }
        }
        /// <summary>
        /// Disables the activate button and shows the already-registered text only when the
        /// registry check for the current project GUID succeeds; otherwise the UI is left
        /// unchanged.
        /// </summary>
        private void RegAlready()
        {
            if (JalsatoReg.IfReg(PageCommon.GetProjectGuid()))
            {
                buttonActivation.IsEnabled = false;
                labelRegInfo.Text = ReadLagXml.GetString("Alreg");
            }
        }

        #endregion

        #endregion


        private void buttonCopy_Click(object sender, RoutedEventArgs e)
        {
            // Copies only when a code has been computed, then shows the W18012 confirmation text
            // in TxtCopy.
            if (!string.IsNullOrEmpty(textBoxRegister.Text))
            {
                Clipboard.SetText(textBoxRegister.Text);
                TxtCopy.Text = LanguageHelper.GetControlLanguage("W18012");
            }
        }
    }
}
