/*
 * Resolves and maintains the per-user data area under the local application data folder, with
 * subfolders for database, config, logs, temp caches and language content. Initialize does its
 * work once per process, or again after ResetConfig clears its flag. It copies data from an older
 * per-user folder if needed, creates folders and empties the document cache. It then compares the
 * entry assembly version with the one stored in version.txt to choose between upgrade and
 * first-fill behaviour. On upgrade, the install-directory database files replace the user copies
 * after a backup, and config files are overwritten, merged or left alone according to the lists at
 * the top of the class. The other public members clear caches, report folder sizes, and write a
 * batch script that deletes chosen folders after this process exits and then starts the program
 * again.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Diagnostics;
using System.Threading;

namespace VRFCommon.Helper
{
    public static class AppDataPathHelper
    {
        /// <summary>
        /// Root of every per-user path, set by the static constructor, so the getters below can
        /// combine it without checks.
        /// </summary>
        private static readonly string m_BasePath;
        /// <summary>
        /// Stops Initialize from repeating its migration steps; ResetConfig clears it to force a
        /// second run.
        /// </summary>
        private static bool m_Initialized = false;

        /// <summary>
        /// Overwritten from the install directory on every upgrade, which discards user edits;
        /// without an upgrade they are copied only when the user copy is missing.
        /// </summary>
        private static readonly string[] ReadOnlyConfigFiles = new[]
        {
            "coefficient.xml",
            "Abbreviation.xml",
            "WebConfig.xml",
            "GraphicHelper.xml",
            "ht_location.xml",
            "log4net.xml",
            "CanvasUISetting.xml",
            "SoftwareVersion.xml"
        };

        /// <summary>
        /// On upgrade, an existing user copy is kept and MergeUserConfigFile adds only the entries
        /// it lacks, using a strategy chosen from the file name; a missing copy is copied whole.
        /// </summary>
        private static readonly string[] UserConfigFiles = new[]
        {
            "LoginSetting.ini",
            "Preference.ini",
            "PreferenceSetting.xml",
            "Language.xml",
            "UserDesignCondition.xml",
            "OpenFileHistoryList.xml",
            "OEMConfig.xml",
            "DataGridConfig.xml",
            "IndoorDesignCondition.xml",
            "OutdoorDesignCondition.xml",
            "RoofTopDesignCondition.xml",
            "UmatchDesignCondition.xml"
        };

        /// <summary>
        /// Copied only when the user copy is missing, on upgrade and otherwise; an existing copy is
        /// neither merged nor replaced.
        /// </summary>
        private static readonly string[] SpecialConfigFiles = new[]
        {
            "UserPermission.xml",
            "ProjectInfo.xml"
        };

        /// <summary>
        /// Replaced wholesale on upgrade; the other language XML files in the install folder are
        /// only filled in when missing.
        /// </summary>
        private static readonly string[] UserLanguageFiles = new[]
        {
            "Lang_EN.xml",
            "Lang_ZH.xml"
        };

        /// <summary>
        /// Runs before the first member access, so m_BasePath is set before Initialize or any
        /// getter; it does not create the folder.
        /// </summary>
        static AppDataPathHelper()
        {
            m_BasePath = Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                "VRF Selector Data");
        }

        /// <summary>
        /// Order matters here. The old-folder copy runs before any folder is created, because it
        /// stops when version.txt already exists in the new base and fills only empty targets. The
        /// stored version is read before SaveDeployedVersion replaces it, and MigrateDatabaseFile
        /// reads it again to name its backup.
        /// </summary>
        public static void Initialize()
        {
            if (m_Initialized) return;

            MigrateFromOldAppDataPath();

            // Creating the data folder also creates m_BasePath, because CreateDirectory builds
            // missing parent folders.
            EnsureDirectoryExists(GetDataFolder());
            EnsureDirectoryExists(GetConfigFolder());
            EnsureDirectoryExists(GetLogsFolder());
            EnsureDirectoryExists(GetTempFolder());
            EnsureDirectoryExists(GetLanguageContentFolder());
            // These getters create their folders as a side effect; the returned paths are not
            // used.
            GetProjectCacheFolder();
            GetDocumentCacheFolder();
            GetImageCacheFolder();

            // Runs on every start, so nothing in the document cache survives a restart.
            ClearDocumentCacheFolder();

            var installedVersion = GetInstalledVersion();
            var deployedVersion = GetDeployedVersion();
            var isUpgrade = deployedVersion == null || deployedVersion != installedVersion;

            MigrateDatabaseIfNeeded(isUpgrade);
            MigrateConfigFilesIfNeeded(isUpgrade);

            // Saved after migration, so a failure before this point leaves the old version in
            // place and the next start repeats the upgrade.
            SaveDeployedVersion(installedVersion);

            m_Initialized = true;
        }

        /// <summary>
        /// Unlike the other folder getters, this one creates the base folder on each call.
        /// </summary>
        public static string GetBaseFolder()
        {
            EnsureDirectoryExists(m_BasePath);
            return m_BasePath;
        }

        /// <summary>
        /// Builds the path only; Initialize creates the folder.
        /// </summary>
        public static string GetDataFolder()
        {
            return Path.Combine(m_BasePath, "DataBase");
        }

        public static string GetConfigFolder()
        {
            return Path.Combine(m_BasePath, "Config");
        }

        public static string GetLogsFolder()
        {
            return Path.Combine(m_BasePath, "Logs");
        }

        public static string GetTempFolder()
        {
            return Path.Combine(m_BasePath, "Temp");
        }

        public static string GetLanguageContentFolder()
        {
            return Path.Combine(m_BasePath, "Language");
        }

        /// <summary>
        /// The .mdb and .sqlite paths both sit in the data folder; the copies in the install
        /// directory are the seeds that MigrateDatabaseFile copies from.
        /// </summary>
        public static string GetDatabaseFilePath()
        {
            return Path.Combine(GetDataFolder(), "db5.mdb");
        }

        public static string GetSqliteFilePath()
        {
            return Path.Combine(GetDataFolder(), "db5.sqlite");
        }

        /// <summary>
        /// The Temp cache getters create their folder on each call, so callers get an existing
        /// directory even right after the caches are cleared.
        /// </summary>
        public static string GetProjectCacheFolder()
        {
            var folder = Path.Combine(GetTempFolder(), "Project");
            EnsureDirectoryExists(folder);
            return folder;
        }

        public static string GetImageCacheFolder()
        {
            var folder = Path.Combine(GetTempFolder(), "Image");
            EnsureDirectoryExists(folder);
            return folder;
        }

        public static string GetDocumentCacheFolder()
        {
            var folder = Path.Combine(GetTempFolder(), "Document");
            EnsureDirectoryExists(folder);
            return folder;
        }

        /// <summary>
        /// Runs only when the old folder holds a version.txt and the new base holds none. After it
        /// copies version.txt across, later calls return early, so the copy happens once. Logs and
        /// temp content are not carried over.
        /// </summary>
        private static void MigrateFromOldAppDataPath()
        {
            var oldDataDir = Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                "VRF Selector");

            if (!Directory.Exists(oldDataDir)) return;

            var newVersionFile = Path.Combine(m_BasePath, "version.txt");
            // A version file in the new base means the copy or a normal start has already
            // happened.
            if (File.Exists(newVersionFile)) return;

            var oldVersionFile = Path.Combine(oldDataDir, "version.txt");
            if (!File.Exists(oldVersionFile)) return;

            EnsureDirectoryExists(m_BasePath);

            MigrateDirectory(Path.Combine(oldDataDir, "Config"), GetConfigFolder());
            MigrateDirectory(Path.Combine(oldDataDir, "DataBase"), GetDataFolder());
            MigrateDirectory(Path.Combine(oldDataDir, "Language"), GetLanguageContentFolder());

            try
            {
                // Carrying the old version across lets Initialize compare it with the installed
                // version, so the copied data goes through the upgrade path when the two differ.
                File.Copy(oldVersionFile, newVersionFile, false);
            }
            catch { }

            // Older database backups are brought along, so GetTotalCacheSizeMB and
            // ClearLocalDataCache see them in the new Backup folder.
            var oldBackupDir = Path.Combine(oldDataDir, "Backup");
            var newBackupDir = Path.Combine(m_BasePath, "Backup");
            MigrateDirectory(oldBackupDir, newBackupDir);

            VRFHelper.Logger.Log(LogType.Info, "已从旧 AppData 路径迁移数据: " + oldDataDir + " -> " + m_BasePath);
        }

        /// <summary>
        /// Copies a tree file by file and keeps relative paths. The whole tree is skipped when the
        /// target already holds a file in any subfolder, so existing user data is not mixed with
        /// old data. A failed single-file copy is ignored and the remaining files are still copied.
        /// </summary>
        private static void MigrateDirectory(string sourceDir, string targetDir)
        {
            if (!Directory.Exists(sourceDir)) return;
            if (Directory.Exists(targetDir) &&
                Directory.GetFiles(targetDir, "*", SearchOption.AllDirectories).Length > 0)
                return;

            try
            {
                EnsureDirectoryExists(targetDir);
                foreach (var file in Directory.GetFiles(sourceDir, "*", SearchOption.AllDirectories))
                {
                    // Strips the source prefix and the separator after it; for example, source
                    // C:\Old\Config and file C:\Old\Config\Sub\a.xml give Sub\a.xml.
                    var relPath = file.Substring(sourceDir.Length).TrimStart(Path.DirectorySeparatorChar);
                    var targetFile = Path.Combine(targetDir, relPath);
                    EnsureDirectoryExists(Path.GetDirectoryName(targetFile));
                    // Overwrite is off, so a file already present in the target is kept.
                    try { File.Copy(file, targetFile, false); } catch { }
                }
            }
            catch { }
        }

        private static string GetVersionFilePath()
        {
            return Path.Combine(m_BasePath, "version.txt");
        }

        private static string GetInstalledVersion()
        {
            try
            {
                var asm = System.Reflection.Assembly.GetEntryAssembly() ?? System.Reflection.Assembly.GetExecutingAssembly();
                return asm.GetName().Version.ToString();
            }
            catch
            {
                return "0.0.0.0";
            }
        }

        /// <summary>
        /// Returns the trimmed text of the file, or null when the file is missing or cannot be
        /// read; null makes Initialize treat the start as an upgrade.
        /// </summary>
        private static string GetDeployedVersion()
        {
            var versionFile = GetVersionFilePath();
            if (File.Exists(versionFile))
            {
                try { return File.ReadAllText(versionFile).Trim(); }
                catch { return null; }
            }
            return null;
        }

        /// <summary>
        /// A failed write is ignored, so the next start still sees the old version and repeats the
        /// upgrade.
        /// </summary>
        private static void SaveDeployedVersion(string version)
        {
            try { File.WriteAllText(GetVersionFilePath(), version); }
            catch { }
        }

        /// <summary>
        /// Seeds the user copy from the install Resourse\Config folder when it is missing. The
        /// returned path may still point to no file, when there is no seed or the copy fails, so
        /// callers must handle a missing file.
        /// </summary>
        public static string GetUserConfigFilePath(string relativePath)
        {
            var targetPath = Path.Combine(GetConfigFolder(), relativePath);
            if (!File.Exists(targetPath))
            {
                var defaultPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resourse", "Config", relativePath);
                if (File.Exists(defaultPath))
                {
                    try { File.Copy(defaultPath, targetPath, false); }
                    catch { }
                }
            }
            return targetPath;
        }

        /// <summary>
        /// Seeds the user copy the same way as GetUserConfigFilePath, but the default may come from
        /// any install-relative path, while the user copy is stored directly in the config folder
        /// under fileName.
        /// </summary>
        public static string GetUserXmlFilePath(string installDirRelativePath, string fileName)
        {
            var targetPath = Path.Combine(GetConfigFolder(), fileName);
            if (!File.Exists(targetPath))
            {
                var defaultPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, installDirRelativePath);
                if (File.Exists(defaultPath))
                {
                    try { File.Copy(defaultPath, targetPath, false); }
                    catch { }
                }
            }
            return targetPath;
        }

        private static string GetInstallDirDatabasePath()
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "db5.mdb");
        }

        private static string GetInstallDirSqlitePath()
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "db5.sqlite");
        }

        /// <summary>
        /// Treats both database formats alike; a format whose seed file is absent from the install
        /// directory is skipped.
        /// </summary>
        private static void MigrateDatabaseIfNeeded(bool isUpgrade)
        {
            MigrateDatabaseFile(GetDatabaseFilePath(), GetInstallDirDatabasePath(), "db5_", ".mdb", isUpgrade);
            MigrateDatabaseFile(GetSqliteFilePath(), GetInstallDirSqlitePath(), "db5_", ".sqlite", isUpgrade);
        }

        /// <summary>
        /// There are three cases. With no seed file there is nothing to do. With no user copy, the
        /// seed is copied. An existing user copy is replaced only on upgrade, after it is saved
        /// under Backup as prefix, stored version and extension, for example db5_1.2.0.0.mdb, or
        /// db5_unknown.mdb when no version was stored.
        /// </summary>
        private static void MigrateDatabaseFile(string targetPath, string sourcePath, string backupPrefix, string backupExt, bool isUpgrade)
        {
            if (!File.Exists(sourcePath)) return;

            if (!File.Exists(targetPath))
            {
                try
                {
                    File.Copy(sourcePath, targetPath, false);
                }
                catch (Exception ex)
                {
                    VRFHelper.Logger.Log(LogType.Error, string.Format("数据库迁移失败: {0}", ex.Message));
                }
            }
            else if (isUpgrade)
            {
                try
                {
                    // Read before Initialize saves the new version, so the backup name shows the
                    // version being replaced.
                    var deployedVersion = GetDeployedVersion() ?? "unknown";
                    var backupDir = Path.Combine(m_BasePath, "Backup");
                    EnsureDirectoryExists(backupDir);
                    var backupPath = Path.Combine(backupDir, string.Format("{0}{1}{2}", backupPrefix, deployedVersion, backupExt));
                    // Overwrites any backup of the same name, so repeated upgrades from one
                    // version keep only the latest copy.
                    File.Copy(targetPath, backupPath, true);

                    // Reached only if the backup succeeded; if the backup throws, the catch skips
                    // this step and the existing database stays.
                    File.Copy(sourcePath, targetPath, true);
                }
                catch (Exception ex)
                {
                    VRFHelper.Logger.Log(LogType.Error, string.Format("数据库升级失败: {0}", ex.Message));
                }
            }
        }

        /// <summary>
        /// Decides, list by list, how install-directory config files reach the user config folder,
        /// then handles language content. Files that appear in none of the lists are not touched
        /// here.
        /// </summary>
        private static void MigrateConfigFilesIfNeeded(bool isUpgrade)
        {
            var installDir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resourse", "Config");
            var configDir = GetConfigFolder();

            if (isUpgrade)
            {
                foreach (var fileName in ReadOnlyConfigFiles)
                {
                    // User edits to these files are lost on upgrade.
                    CopyFileOverwrite(installDir, configDir, fileName);
                }

                foreach (var fileName in UserConfigFiles)
                {
                    var targetPath = Path.Combine(configDir, fileName);
                    var sourcePath = Path.Combine(installDir, fileName);

                    // A user file with no install counterpart is left as it is.
                    if (!File.Exists(sourcePath)) continue;

                    if (!File.Exists(targetPath))
                    {
                        try { File.Copy(sourcePath, targetPath, false); }
                        catch { }
                    }
                    else
                    {
                        // The user's values are kept; only entries that are new in the install
                        // copy are added.
                        MergeUserConfigFile(fileName, sourcePath, targetPath);
                    }
                }

                foreach (var fileName in SpecialConfigFiles)
                {
                    var targetPath = Path.Combine(configDir, fileName);
                    var sourcePath = Path.Combine(installDir, fileName);
                    if (!File.Exists(targetPath) && File.Exists(sourcePath))
                    {
                        try { File.Copy(sourcePath, targetPath, false); }
                        catch { }
                    }
                }

                // Can also seed UserPermission.xml from the install xml folder when the
                // Resourse\Config folder had none.
                MigrateExtraFiles(configDir);
            }
            else
            {
                // Without an upgrade, every listed file is copied only when missing, so a deleted
                // config file is restored from the install directory on the next start.
                var allFiles = new List<string>();
                allFiles.AddRange(ReadOnlyConfigFiles);
                allFiles.AddRange(UserConfigFiles);
                allFiles.AddRange(SpecialConfigFiles);

                foreach (var fileName in allFiles)
                {
                    var targetPath = Path.Combine(configDir, fileName);
                    if (File.Exists(targetPath)) continue;

                    var sourcePath = Path.Combine(installDir, fileName);
                    if (File.Exists(sourcePath))
                    {
                        try { File.Copy(sourcePath, targetPath, false); }
                        catch { }
                    }
                }

                MigrateExtraFiles(configDir);
            }

            MigrateLanguageContentIfNeeded(isUpgrade);
        }

        /// <summary>
        /// Copies each of the two files only when the user copy is missing; UserPermission.xml is
        /// taken from the install xml folder instead of Resourse\Config.
        /// </summary>
        private static void MigrateExtraFiles(string targetDir)
        {
            var xmlSource = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "xml", "UserPermission.xml");
            var xmlTarget = Path.Combine(targetDir, "UserPermission.xml");
            if (!File.Exists(xmlTarget) && File.Exists(xmlSource))
            {
                try { File.Copy(xmlSource, xmlTarget, false); }
                catch { }
            }

            var projectInfoSource = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resourse", "Config", "ProjectInfo.xml");
            var projectInfoTarget = Path.Combine(targetDir, "ProjectInfo.xml");
            if (!File.Exists(projectInfoTarget) && File.Exists(projectInfoSource))
            {
                try { File.Copy(projectInfoSource, projectInfoTarget, false); }
                catch { }
            }
        }

        /// <summary>
        /// A missing source leaves the user copy as it is, and copy errors such as a locked target
        /// are ignored.
        /// </summary>
        private static void CopyFileOverwrite(string sourceDir, string targetDir, string fileName)
        {
            var sourcePath = Path.Combine(sourceDir, fileName);
            var targetPath = Path.Combine(targetDir, fileName);
            if (!File.Exists(sourcePath)) return;

            try
            {
                File.Copy(sourcePath, targetPath, true);
            }
            catch { }
        }

        /// <summary>
        /// Chooses a merge by file name: .ini files merge by section and key, three XML files have
        /// their own merges, and names ending in DesignCondition merge as DataSets. Any exception
        /// is logged and the user file is left unchanged unless the error happens while it is being
        /// written. OpenFileHistoryList.xml and names that match nothing fall through with no
        /// change.
        /// </summary>
        private static void MergeUserConfigFile(string fileName, string sourcePath, string targetPath)
        {
            try
            {
                var ext = Path.GetExtension(fileName).ToLowerInvariant();
                var nameWithoutExt = Path.GetFileNameWithoutExtension(fileName);

                // The extension check ignores case; the other checks compare the exact file name.
                if (ext == ".ini")
                {
                    MergeIniFile(sourcePath, targetPath);
                }
                else if (fileName == "PreferenceSetting.xml")
                {
                    MergePreferenceSettingXml(sourcePath, targetPath);
                }
                else if (fileName == "Language.xml")
                {
                    MergeXmlElementFile(sourcePath, targetPath, "Language", "name");
                }
                else if (fileName == "OEMConfig.xml")
                {
                    MergeXmlElementFile(sourcePath, targetPath, null, null);
                }
                else if (fileName == "DataGridConfig.xml")
                {
                    MergeDataGridConfigXml(sourcePath, targetPath);
                }
                else if (nameWithoutExt.EndsWith("DesignCondition"))
                {
                    // Covers all five *DesignCondition.xml entries in UserConfigFiles.
                    MergeDataSetFile(sourcePath, targetPath);
                }
                else if (fileName == "OpenFileHistoryList.xml")
                {
                    // User's history is kept as-is, no merging in upgrade mode
                }
            }
            catch (Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error, string.Format("配置文件合并失败 [{0}]: {1}", fileName, ex.Message));
            }
        }

        /// <summary>
        /// Adds the sections and keys of the install copy that the user copy lacks and never
        /// changes existing user values. For example, source [UI] Theme=Dark, Zoom=100 and target
        /// [UI] Theme=Light give Theme=Light, Zoom=100. The file is rewritten only when something
        /// was added, and the rewrite drops comments and blank lines, because the parser discards
        /// them.
        /// </summary>
        private static void MergeIniFile(string sourcePath, string targetPath)
        {
            var sourceIni = ParseIniFile(sourcePath);
            var targetIni = ParseIniFile(targetPath);
            var changed = false;

            foreach (var section in sourceIni)
            {
                var sectionName = section.Key;
                if (!targetIni.ContainsKey(sectionName))
                {
                    // New sections use the same case-insensitive comparer as the parser, so key
                    // lookups behave the same way.
                    targetIni[sectionName] = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                }

                foreach (var kv in section.Value)
                {
                    if (!targetIni[sectionName].ContainsKey(kv.Key))
                    {
                        targetIni[sectionName][kv.Key] = kv.Value;
                        changed = true;
                    }
                }
            }

            if (changed)
            {
                WriteIniFile(targetPath, targetIni);
            }
        }

        /// <summary>
        /// Parses into section, then key, then value, with case-insensitive names at both levels.
        /// Keys before any header go into a leading unnamed section. Blank lines and lines starting
        /// with ; or # are dropped. A repeated key keeps its last value, and a repeated header
        /// continues the existing section.
        /// </summary>
        private static Dictionary<string, Dictionary<string, string>> ParseIniFile(string path)
        {
            var ini = new Dictionary<string, Dictionary<string, string>>(StringComparer.OrdinalIgnoreCase);
            var currentSection = "";
            ini[currentSection] = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

            var lines = File.ReadAllLines(path);
            foreach (var line in lines)
            {
                var trimmed = line.Trim();
                if (string.IsNullOrEmpty(trimmed) || trimmed.StartsWith(";") || trimmed.StartsWith("#"))
                    continue;

                if (trimmed.StartsWith("[") && trimmed.EndsWith("]"))
                {
                    currentSection = trimmed.Substring(1, trimmed.Length - 2).Trim();
                    if (!ini.ContainsKey(currentSection))
                        ini[currentSection] = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                    continue;
                }

                var eqIndex = trimmed.IndexOf('=');
                // eqIndex > 0 skips lines without = and lines that start with =. The value is not
                // trimmed, so 'Name = A' gives key Name and value ' A'.
                if (eqIndex > 0)
                {
                    var key = trimmed.Substring(0, eqIndex).Trim();
                    var value = trimmed.Substring(eqIndex + 1);
                    ini[currentSection][key] = value;
                }
            }

            return ini;
        }

        private static void WriteIniFile(string path, Dictionary<string, Dictionary<string, string>> ini)
        {
            // Overwrites the file as UTF-8 and puts a blank line between sections; the unnamed
            // leading section is written without a header.
            using (var writer = new StreamWriter(path, false, Encoding.UTF8))
            {
                bool first = true;
                foreach (var section in ini)
                {
                    if (!first) writer.WriteLine();
                    first = false;
                    if (!string.IsNullOrEmpty(section.Key))
                        writer.WriteLine("[" + section.Key + "]");
                    foreach (var kv in section.Value)
                    {
                        writer.WriteLine(kv.Key + "=" + kv.Value);
                    }
                }
            }
        }

        /// <summary>
        /// Appends copies of the install file's top-level elements that the user root lacks. An
        /// element is identified by its identityAttr value when that attribute is given and
        /// present, and otherwise by its element name, compared without case. For example, with
        /// identityAttr name, a user EN entry and source EN and ZH entries add only ZH. With a null
        /// identity, as for OEMConfig.xml, an element whose name already appears is skipped, so
        /// values inside it are not updated.
        /// </summary>
        private static void MergeXmlElementFile(string sourcePath, string targetPath, string childElementName, string identityAttr)
        {
            var sourceDoc = XDocument.Load(sourcePath);
            var targetDoc = XDocument.Load(targetPath);
            var targetRoot = targetDoc.Root;
            if (targetRoot == null) return;

            var sourceRoot = sourceDoc.Root;
            if (sourceRoot == null) return;

            var existingKeys = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            foreach (var child in targetRoot.Elements())
            {
                string key;
                if (!string.IsNullOrEmpty(identityAttr))
                {
                    var attr = child.Attribute(identityAttr);
                    key = attr != null ? attr.Value : child.Name.LocalName;
                }
                else
                {
                    key = child.Name.LocalName;
                }
                existingKeys.Add(key);
            }

            bool changed = false;
            foreach (var child in sourceRoot.Elements())
            {
                string key;
                if (!string.IsNullOrEmpty(identityAttr))
                {
                    var attr = child.Attribute(identityAttr);
                    key = attr != null ? attr.Value : child.Name.LocalName;
                }
                else
                {
                    key = child.Name.LocalName;
                }

                if (!existingKeys.Contains(key))
                {
                    targetRoot.Add(new XElement(child));
                    // Recording the key here stops a duplicate within the source from being
                    // appended twice.
                    existingKeys.Add(key);
                    changed = true;
                }
            }

            // Saves only when something was appended.
            if (changed)
            {
                targetDoc.Save(targetPath);
            }
        }

        /// <summary>
        /// Works only under Root/SelectTab and returns without saving if either file lacks it.
        /// Default is taken from the install copy, either replacing the user's element or inserted
        /// as the first child. Current and Chapter only gain the child elements whose names the
        /// user copy lacks, and each is skipped if either side is missing. The file is saved even
        /// when nothing changed.
        /// </summary>
        private static void MergePreferenceSettingXml(string sourcePath, string targetPath)
        {
            var sourceDoc = XDocument.Load(sourcePath);
            var targetDoc = XDocument.Load(targetPath);
            var sourceSelectTab = sourceDoc.Root?.Element("SelectTab");
            var targetSelectTab = targetDoc.Root?.Element("SelectTab");
            if (sourceSelectTab == null || targetSelectTab == null) return;

            var srcDefault = sourceSelectTab.Element("Default");
            var tgtDefault = targetSelectTab.Element("Default");
            if (srcDefault != null)
            {
                // ReplaceWith puts the copy where the old Default element was.
                if (tgtDefault != null)
                    tgtDefault.ReplaceWith(new XElement(srcDefault));
                else
                    targetSelectTab.AddFirst(new XElement(srcDefault));
            }

            var srcCurrent = sourceSelectTab.Element("Current");
            var tgtCurrent = targetSelectTab.Element("Current");
            if (srcCurrent != null && tgtCurrent != null)
            {
                var existingNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                foreach (var child in tgtCurrent.Elements()) existingNames.Add(child.Name.LocalName);
                foreach (var child in srcCurrent.Elements())
                {
                    if (!existingNames.Contains(child.Name.LocalName))
                    {
                        tgtCurrent.Add(new XElement(child));
                    }
                }
            }

            var srcChapter = sourceSelectTab.Element("Chapter");
            var tgtChapter = targetSelectTab.Element("Chapter");
            if (srcChapter != null && tgtChapter != null)
            {
                var existingNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                foreach (var child in tgtChapter.Elements()) existingNames.Add(child.Name.LocalName);
                foreach (var child in srcChapter.Elements())
                {
                    if (!existingNames.Contains(child.Name.LocalName))
                    {
                        tgtChapter.Add(new XElement(child));
                    }
                }
            }

            targetDoc.Save(targetPath);
        }

        /// <summary>
        /// Loads both files as DataSets with inferred schemas. A table missing from the user file
        /// is copied whole, rows included. In an existing table, each missing column is added as a
        /// string column, and every user row gets the value from the first install row, or no value
        /// when the install table is empty. Existing user values and user-only columns are kept.
        /// </summary>
        private static void MergeDataSetFile(string sourcePath, string targetPath)
        {
            var sourceDs = new DataSet();
            var targetDs = new DataSet();
            sourceDs.ReadXml(sourcePath);
            targetDs.ReadXml(targetPath);

            bool changed = false;
            foreach (DataTable srcTable in sourceDs.Tables)
            {
                DataTable tgtTable;
                if (!targetDs.Tables.Contains(srcTable.TableName))
                {
                    var newTable = srcTable.Copy();
                    targetDs.Tables.Add(newTable);
                    changed = true;
                    continue;
                }

                tgtTable = targetDs.Tables[srcTable.TableName];
                foreach (DataColumn srcCol in srcTable.Columns)
                {
                    if (!tgtTable.Columns.Contains(srcCol.ColumnName))
                    {
                        tgtTable.Columns.Add(srcCol.ColumnName, typeof(string));
                        if (srcTable.Rows.Count > 0)
                        {
                            // For example, if the new column holds 25 in the first install row,
                            // every user row gets "25".
                            var defaultVal = srcTable.Rows[0][srcCol].ToString();
                            foreach (DataRow row in tgtTable.Rows)
                            {
                                row[srcCol.ColumnName] = defaultVal;
                            }
                        }
                        changed = true;
                    }
                }
            }

            if (changed)
            {
                // Written without a schema, so the column types are inferred again on the next
                // read.
                targetDs.WriteXml(targetPath);
            }
        }

        /// <summary>
        /// Works on the Column table, whose rows pair a Type with a Visible string. A type missing
        /// from the user file is appended with the install Visible value. For an existing type,
        /// only the characters of the install string beyond the user string's length are appended,
        /// so the user's existing positions stay. For example, user 0101 and install 111111 give
        /// 010111. Only the first matching user row is read or changed.
        /// </summary>
        private static void MergeDataGridConfigXml(string sourcePath, string targetPath)
        {
            var sourceDs = new DataSet();
            var targetDs = new DataSet();
            sourceDs.ReadXml(sourcePath);
            targetDs.ReadXml(targetPath);

            // Returns without changes if either file has no Column table.
            if (!sourceDs.Tables.Contains("Column") || !targetDs.Tables.Contains("Column")) return;

            var sourceTable = sourceDs.Tables["Column"];
            var targetTable = targetDs.Tables["Column"];
            bool changed = false;

            foreach (DataRow sourceRow in sourceTable.Rows)
            {
                var type = sourceRow["Type"].ToString();
                // Quotes are doubled for the filter expression, so a'b becomes a''b and the match
                // stays exact.
                var targetRows = targetTable.Select("Type = '" + type.Replace("'", "''") + "'");
                if (targetRows.Length == 0)
                {
                    var newRow = targetTable.NewRow();
                    newRow["Type"] = type;
                    newRow["Visible"] = sourceRow["Visible"].ToString();
                    targetTable.Rows.Add(newRow);
                    changed = true;
                    continue;
                }

                var targetVisible = targetRows[0]["Visible"].ToString();
                var sourceVisible = sourceRow["Visible"].ToString();
                if (sourceVisible.Length > targetVisible.Length)
                {
                    var newVisible = sourceVisible.Substring(targetVisible.Length);
                    targetRows[0]["Visible"] = targetVisible + newVisible;
                    changed = true;
                }
            }

            if (changed)
            {
                targetDs.WriteXml(targetPath);
            }
        }

        /// <summary>
        /// Returns when the install Language folder is absent. On upgrade, the files in
        /// UserLanguageFiles are overwritten, and every other top-level *.xml file is copied only
        /// when missing. Otherwise, every top-level *.xml file is copied only when missing.
        /// </summary>
        private static void MigrateLanguageContentIfNeeded(bool isUpgrade)
        {
            var sourceDir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resourse", "Language");
            var targetDir = GetLanguageContentFolder();

            if (!Directory.Exists(sourceDir)) return;

            if (isUpgrade)
            {
                foreach (var fileName in UserLanguageFiles)
                {
                    var source = Path.Combine(sourceDir, fileName);
                    var target = Path.Combine(targetDir, fileName);
                    if (!File.Exists(source)) continue;
                    try { File.Copy(source, target, true); }
                    catch { }
                }

                foreach (var source in Directory.GetFiles(sourceDir, "*.xml"))
                {
                    var fileName = Path.GetFileName(source);
                    // Enumerable.Contains on the array uses the default case-sensitive string
                    // comparison, so a name that differs only in case falls through to the
                    // copy-when-missing rule.
                    if (UserLanguageFiles.Contains(fileName)) continue;

                    var target = Path.Combine(targetDir, fileName);
                    if (!File.Exists(target))
                    {
                        try { File.Copy(source, target, false); }
                        catch { }
                    }
                }
            }
            else
            {
                // A single failure here stops the remaining copies, unlike the upgrade branch,
                // where each copy has its own catch.
                try
                {
                    foreach (var source in Directory.GetFiles(sourceDir, "*.xml"))
                    {
                        var target = Path.Combine(targetDir, Path.GetFileName(source));
                        if (!File.Exists(target))
                        {
                            File.Copy(source, target, false);
                        }
                    }
                }
                catch { }
            }
        }

        private static void MergeLanguageFile(string sourcePath, string targetPath)
        {
            var sourceDoc = XDocument.Load(sourcePath);
            var targetDoc = XDocument.Load(targetPath);
            var targetRoot = targetDoc.Root;
            var sourceRoot = sourceDoc.Root;

            if (targetRoot == null || sourceRoot == null) return;

            var existingKeys = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            foreach (var child in targetRoot.Elements("string"))
            {
                var keyAttr = child.Attribute("Key");
                if (keyAttr != null) existingKeys.Add(keyAttr.Value);
            }

            bool changed = false;
            foreach (var child in sourceRoot.Elements("string"))
            {
                var keyAttr = child.Attribute("Key");
                if (keyAttr == null) continue;
                if (!existingKeys.Contains(keyAttr.Value))
                {
                    targetRoot.Add(new XElement(child));
                    existingKeys.Add(keyAttr.Value);
                    changed = true;
                }
            }

            if (changed)
            {
                targetDoc.Save(targetPath);
            }
        }

        /// <summary>
        /// CreateDirectory builds all missing parent folders; errors such as denied access reach
        /// the caller.
        /// </summary>
        public static void EnsureDirectoryExists(string path)
        {
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
        }

        /// <summary>
        /// Initialize calls this on every start.
        /// </summary>
        public static void ClearDocumentCacheFolder()
        {
            DeleteFolderContents(GetDocumentCacheFolder());
        }

        /// <summary>
        /// Empties the config, data and language folders, then reruns Initialize so they are seeded
        /// again from the install directory. version.txt lives in the base folder and is kept, so
        /// when it matches the installed version the rerun takes the copy-when-missing path. The
        /// result is false if any file or subfolder could not be deleted, but Initialize runs
        /// either way.
        /// </summary>
        public static bool ResetConfig()
        {
            var success = true;
            success &= DeleteFolderContents(GetConfigFolder());
            success &= DeleteFolderContents(GetDataFolder());
            success &= DeleteFolderContents(GetLanguageContentFolder());

            // Clearing the flag lets Initialize run its steps again in this process.
            m_Initialized = false;
            Initialize();

            return success;
        }

        /// <summary>
        /// Asks each other process of the same name to close its main window, and kills it if that
        /// request cannot be sent; the current process is skipped. Failures are logged per process.
        /// CloseMainWindow does not wait, so a process may still be running when this method
        /// returns.
        /// </summary>
        private static void KillOtherInstances()
        {
            int currentPid = Process.GetCurrentProcess().Id;
            try
            {
                foreach (var proc in Process.GetProcessesByName("VRF Selector"))
                {
                    if (proc.Id == currentPid) continue;
                    try
                    {
                        if (!proc.CloseMainWindow())
                            proc.Kill();
                    }
                    catch (Exception ex)
                    {
                        VRFHelper.Logger.Log(LogType.Error, string.Format("强制关闭其他 VRF Selector 进程失败 (PID={0}): {1}", proc.Id, ex.Message));
                    }
                }
            }
            catch (Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error, string.Format("枚举同名进程失败: {0}", ex.Message));
            }
        }

        /// <summary>
        /// Returns at once when no flag is set. Otherwise it writes a batch file to the system temp
        /// folder and starts it hidden. The script waits until this process id is gone, deletes
        /// each requested folder, restarts the executable and then deletes itself, so the deletion
        /// and restart happen only after this process exits.
        /// </summary>
        public static void ScheduleResetAndRestart(bool resetConfig, bool resetData, bool resetLanguage)
        {
            if (!resetConfig && !resetData && !resetLanguage) return;

            // Other instances are closed first so they do not keep files open in the folders to be
            // deleted.
            KillOtherInstances();

            var exePath = System.Reflection.Assembly.GetEntryAssembly().Location;
            int currentPid = Process.GetCurrentProcess().Id;
            var batPath = Path.Combine(Path.GetTempPath(), "vrf_reset.bat");
            var sb = new StringBuilder();
            sb.AppendLine("@echo off");
            // Delayed expansion makes !PID!, !RETRIES! and !errorlevel! read their current values
            // at run time, inside loops and parenthesized blocks.
            sb.AppendLine("setlocal enabledelayedexpansion");
            sb.AppendLine("set \"EXE=" + exePath + "\"");
            sb.AppendLine("set \"PID=" + currentPid + "\"");

            sb.AppendLine(":WAIT");
            sb.AppendLine("timeout /t 1 /nobreak >nul");
            // find sets errorlevel 0 while the PID still appears in the task list, which sends the
            // script back to WAIT after another one-second pause.
            sb.AppendLine("tasklist /FI \"PID eq !PID!\" 2>nul | find \"!PID!\" >nul");
            sb.AppendLine("if !errorlevel! equ 0 goto WAIT");

            if (resetConfig)
            {
                var configDir = GetConfigFolder();
                // RETRIES starts at 3 and drops to 2 and then 1 after failed attempts, with a
                // retry each time. At 0 the script moves on, so each folder gets at most three
                // attempts.
                sb.AppendLine("set \"RETRIES=3\"");
                sb.AppendLine(":DEL_CONFIG");
                // Removes the folder itself; Initialize creates it again when the program
                // restarts.
                sb.AppendLine("rmdir /S /Q \"" + configDir + "\" 2>nul");
                sb.AppendLine("if exist \"" + configDir + "\" (");
                sb.AppendLine("  set /a RETRIES-=1");
                sb.AppendLine("  if !RETRIES! gtr 0 (");
                sb.AppendLine("    timeout /t 1 /nobreak >nul");
                sb.AppendLine("    goto DEL_CONFIG");
                sb.AppendLine("  )");
                sb.AppendLine(")");
            }

            if (resetData)
            {
                var dataDir = GetDataFolder();
                sb.AppendLine("set \"RETRIES=3\"");
                sb.AppendLine(":DEL_DATA");
                sb.AppendLine("rmdir /S /Q \"" + dataDir + "\" 2>nul");
                sb.AppendLine("if exist \"" + dataDir + "\" (");
                sb.AppendLine("  set /a RETRIES-=1");
                sb.AppendLine("  if !RETRIES! gtr 0 (");
                sb.AppendLine("    timeout /t 1 /nobreak >nul");
                sb.AppendLine("    goto DEL_DATA");
                sb.AppendLine("  )");
                sb.AppendLine(")");
            }

            if (resetLanguage)
            {
                var langDir = GetLanguageContentFolder();
                sb.AppendLine("set \"RETRIES=3\"");
                sb.AppendLine(":DEL_LANG");
                sb.AppendLine("rmdir /S /Q \"" + langDir + "\" 2>nul");
                sb.AppendLine("if exist \"" + langDir + "\" (");
                sb.AppendLine("  set /a RETRIES-=1");
                sb.AppendLine("  if !RETRIES! gtr 0 (");
                sb.AppendLine("    timeout /t 1 /nobreak >nul");
                sb.AppendLine("    goto DEL_LANG");
                sb.AppendLine("  )");
                sb.AppendLine(")");
            }

            // The empty quoted title stops start from taking the quoted program path as the window
            // title.
            sb.AppendLine("start \"\" \"!EXE!\"");
            // %~f0 expands to the script's full path, so the batch file deletes itself after
            // starting the program.
            sb.AppendLine("del \"%~f0\"");

            // Written in the named code page rather than UTF-8, because cmd.exe reads batch files
            // in the console code page.
            File.WriteAllText(batPath, sb.ToString(), Encoding.GetEncoding("GBK"));

            Process.Start(new ProcessStartInfo
            {
                FileName = "cmd.exe",
                Arguments = "/c \"" + batPath + "\"",
                WindowStyle = ProcessWindowStyle.Hidden,
                UseShellExecute = false
            });
        }

        /// <summary>
        /// Each flag empties one folder, and the result is false if any deletion failed.
        /// Logger.Shutdown and Logger.Restart bracket the Logs deletion, so log files are removed
        /// between the two calls.
        /// </summary>
        public static bool ClearLocalDataCache(bool clearBackup, bool clearLogs, bool clearDocuments, bool clearProjects)
        {
            var success = true;

            if (clearBackup)
                success &= DeleteFolderContents(Path.Combine(m_BasePath, "Backup"));
            if (clearLogs)
            {
                Logger.Shutdown();
                success &= DeleteFolderContents(GetLogsFolder());
                Logger.Restart();
            }
            if (clearDocuments)
                success &= DeleteFolderContents(GetDocumentCacheFolder());
            if (clearProjects)
                success &= DeleteFolderContents(GetProjectCacheFolder());

            return success;
        }

        /// <summary>
        /// Empties a folder but keeps the folder itself, and a missing folder counts as success.
        /// Top-level .ldb files, the lock files of .mdb databases, are deleted before the other
        /// files, and then subfolders are removed recursively. Anything that cannot be removed
        /// makes the result false, but the remaining items are still tried.
        /// </summary>
        private static bool DeleteFolderContents(string path)
        {
            if (!Directory.Exists(path)) return true;

            var success = true;

            var allFiles = Directory.GetFiles(path);
            foreach (var file in allFiles)
            {
                if (Path.GetExtension(file).Equals(".ldb", StringComparison.OrdinalIgnoreCase))
                {
                    if (!TryDeleteFile(file)) success = false;
                }
            }
            foreach (var file in allFiles)
            {
                if (!Path.GetExtension(file).Equals(".ldb", StringComparison.OrdinalIgnoreCase))
                {
                    if (!TryDeleteFile(file)) success = false;
                }
            }

            var subDirs = Directory.GetDirectories(path);
            foreach (var subDir in subDirs)
            {
                // Subfolder deletion is tried once, without the retries used for files.
                try { Directory.Delete(subDir, true); }
                catch { success = false; }
            }

            return success;
        }

        /// <summary>
        /// Makes up to five attempts with 300 ms between them, about 1.5 s at worst, retrying on
        /// access and IO errors such as a file still held open. Other exception types reach the
        /// caller. A missing file counts as deleted, because File.Delete does not throw for it.
        /// </summary>
        private static bool TryDeleteFile(string filePath)
        {
            for (int i = 0; i < 5; i++)
            {
                try
                {
                    File.Delete(filePath);
                    return true;
                }
                catch (UnauthorizedAccessException)
                {
                    Thread.Sleep(300);
                }
                catch (IOException)
                {
                    Thread.Sleep(300);
                }
            }
            return false;
        }

        /// <summary>
        /// Adds up the file sizes in the whole tree and converts bytes to megabytes rounded to two
        /// places; for example, 1,572,864 bytes gives 1.5. Files that cannot be read are skipped,
        /// and a failure while listing the tree yields 0 for the whole folder.
        /// </summary>
        public static double GetFolderSizeMB(string path)
        {
            if (!Directory.Exists(path)) return 0;

            long total = 0;
            try
            {
                foreach (var file in Directory.GetFiles(path, "*", SearchOption.AllDirectories))
                {
                    try { total += new FileInfo(file).Length; }
                    catch { }
                }
            }
            catch { }

            return Math.Round(total / (1024.0 * 1024.0), 2);
        }

        /// <summary>
        /// Adds up Backup, Logs and the whole Temp tree; the config, data and language folders are
        /// not counted. Each part is rounded before the sum.
        /// </summary>
        public static double GetTotalCacheSizeMB()
        {
            return GetFolderSizeMB(Path.Combine(m_BasePath, "Backup"))
                 + GetFolderSizeMB(GetLogsFolder())
                 + GetFolderSizeMB(GetTempFolder());
        }
    }
}
