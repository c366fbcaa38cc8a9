/*
 * Tests two FileUtility stores. SerializeHelper must round-trip an object graph through a file,
 * keeping shared references and running callbacks. IniHelper must write an object's properties to
 * an .ini section and fill another object from them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using FileUtility;
using Xunit;

namespace FileUtility.Tests
{
    [Serializable]
    public class Node
    {
        public string Name;
        public List<Node> Children = new List<Node>();
        public Node Parent;
        /// <summary>
        /// This field is NonSerialized, so after reading it is true only if the OnDeserialized
        /// callback below ran.
        /// </summary>
        [NonSerialized] public bool Restored;

        [OnDeserialized]
        private void OnDeserialized(StreamingContext context) { Restored = true; }
    }

    public class Login
    {
        public int Language { get; set; }
        public string UserName { get; set; }
        public bool IsChecked { get; set; }
    }

    public class FileUtilityTests
    {
        private static string TempFile(string ext) => Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ext);

        [Fact]
        public void AnObjectGraphSurvivesAFileRoundTrip()
        {
            Node root = new Node { Name = "root" };
            root.Children.Add(new Node { Name = "child", Parent = root });
            string path = TempFile(".vrfx");
            SerializeHelper.SerializeObjectToFile(path, root);
            Node read = SerializeHelper.DeserizlizeObj<Node>(path);
            Assert.Equal("child", read.Children[0].Name);
            // Parent points back at root, which makes a cycle, so the read child must point at the
            // read root itself, not at a copy of it.
            Assert.Same(read, read.Children[0].Parent);
            Assert.True(read.Restored);
        }

        [Fact]
        public void IniSettingsAreWrittenThenReadBackIntoAnObject()
        {
            string path = TempFile(".ini");
            IniHelper ini = new IniHelper(path);
            var dic = new Dictionary<string, Dictionary<string, string>>
            {
                { "LoginSetting", ini.objConverDic(new Login { Language = 1, UserName = "anna", IsChecked = true }, false) }
            };
            ini.IniWriteDictionary(dic);

            // A second IniHelper on the same path, so the values must come from the file, not from
            // state kept by the first.
            IniHelper other = new IniHelper(path);
            var read = new Dictionary<string, Dictionary<string, string>>
            {
                { "LoginSetting", other.objConverDic(new Login(), false) }
            };
            other.IniReadDictionary(read);
            Login login = other.DicToObject<Login>(read["LoginSetting"]);
            Assert.Equal(1, login.Language);
            Assert.Equal("anna", login.UserName);
            Assert.True(login.IsChecked);
        }
    }
}
