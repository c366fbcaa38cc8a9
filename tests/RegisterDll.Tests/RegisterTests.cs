/*
 * Tests RegisterDll's licensing. A register code is built from CPU and disk ids plus the assembly
 * UUID, and RSA activation codes must decrypt to that code. IfReg is checked on a machine with no
 * activation.
 */
using System;
using RegisterDll;
using RegisterDll.BLL;
using RegisterDll.RegHelper;
using Xunit;

namespace RegisterDll.Tests
{
    public class RegisterTests
    {
        // Register code as WinActivate builds it, from given hardware ids instead of WMI.
        static string RegisterCode(string cpuID, string hardDiskID)
        {
            string guid = MyGUIDHelper.GetMachineGUID(cpuID, hardDiskID);
            string uuid = MyUUIDHelper.ChangeToFormat(ReadLagXml.GetUUID());
            return MyRegister.GetRegisterCode(MyRegister.GUIDplusUUID(MyGUIDHelper.GUIDToString(guid), uuid));
        }

        // WinActivate's check: the decrypted .lic must equal this machine's register code; any error refuses.
        static bool Accepted(Func<string> analyze, string code)
        {
            try { return analyze() == code; }
            catch (Exception) { return false; }
        }

        [Fact]
        public void RegisterCode_IsBoundToMachineAndAssembly()
        {
            string code = RegisterCode("BFEBFBFF000906EA", "WD-WCC3CRF57JHXN");
            string plain = MyRegister.AnalyzeRegisterCode(code);

            // The decoded code is 32 characters long, and its last 16 match the first 16 of the
            // formatted UUID, which ties it to the assembly. The next assert shows that changing
            // only the disk id changes the code.
            Assert.Equal(32, plain.Length);
            Assert.EndsWith(MyUUIDHelper.ChangeToFormat(ReadLagXml.GetUUID()).Substring(0, 16), plain);
            Assert.NotEqual(code, RegisterCode("BFEBFBFF000906EA", "S3Z9NB0K123456"));
        }

        [Fact]
        public void Activation_WithGivenKeyPair_AcceptsOnlyThisRegisterCode()
        {
            string code = RegisterCode("BFEBFBFF000906EA", "WD-WCC3CRF57JHXN");
            string other = RegisterCode("BFEBFBFF000906EA", "S3Z9NB0K123456");
            MyRSAHelper.RSAKey(out string privateKey, out string publicKey, 1024);
            // Only the public half of a second pair is kept, so this key encrypts with a key that
            // does not match privateKey.
            MyRSAHelper.RSAKey(out _, out string foreignPublic, 1024);

            string act = MyActivation.GetActivationCode(code, publicKey);
            Assert.DoesNotContain("/", act);
            Assert.True(Accepted(() => MyActivation.AnalyzeActivationCode(act, privateKey), code));
            // Another machine's code decrypts but differs from code. A code encrypted with the
            // foreign key either fails to decrypt or differs. Accepted turns both outcomes into
            // false.
            Assert.False(Accepted(() => MyActivation.AnalyzeActivationCode(MyActivation.GetActivationCode(other, publicKey), privateKey), code));
            Assert.False(Accepted(() => MyActivation.AnalyzeActivationCode(MyActivation.GetActivationCode(code, foreignPublic), privateKey), code));
        }

        [Fact]
        public void Activation_WithProgramKey_RefusesEveryCode()
        {
            string code = RegisterCode("BFEBFBFF000906EA", "WD-WCC3CRF57JHXN");
            MyRSAHelper.RSAKey(out _, out string publicKey, 1024);

            // The one-argument AnalyzeActivationCode must refuse a code made by the one-argument
            // GetActivationCode, and also one made with a fresh public key.
            Assert.False(Accepted(() => MyActivation.AnalyzeActivationCode(MyActivation.GetActivationCode(code)), code));
            Assert.False(Accepted(() => MyActivation.AnalyzeActivationCode(MyActivation.GetActivationCode(code, publicKey)), code));
        }

        [Fact]
        public void IfReg_WithoutActivation_IsFalse()
        {
            // The test machine holds no activation, so IfReg must be false both without and with
            // the UUID argument.
            Assert.False(JalsatoReg.IfReg());
            Assert.False(JalsatoReg.IfReg(ReadLagXml.GetUUID()));
        }
    }
}
