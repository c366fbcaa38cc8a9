/*
 * Builds the welcome screen's recent-files list from saved history and flags entries whose file is
 * no longer on disk. It also exposes image keys and a version label. VmWecome keeps one shared
 * instance, created on the first GetInstance call; its constructor is public, so other instances
 * can also be made. The constructor wraps each history entry in a PathModel and adds it to
 * RecentFiles. The removal methods differ: RemoveFiles also updates the saved history, while
 * RemoveRecentFilesItem changes only the in-memory list.
 */
using System; 
using System.Collections.Generic; 
using System.Collections.ObjectModel; 
using System.IO;
using System.Linq; 
using System.Windows;
using VRFSelector.Projects;
using VRFSelector.ViewModel.Model;

namespace VRFSelector.ViewModel
{
    [Serializable]
    public class VmWecome
    {
        /// <summary>
        /// Filled only by GetInstance on its first call; instances made directly with the
        /// constructor are not stored here.
        /// </summary>
        private static VmWecome _VmWecome;
        public static VmWecome GetInstance()
        {
            if(_VmWecome == null)
            {
                _VmWecome = new VmWecome();
            }
            return _VmWecome;
        }
        public VmWecome()
        {
            RecentFiles = new ObservableCollection<PathModel>();
            // History is read once, at construction. Afterwards only file existence is re-checked,
            // through ReLoadFileIsExists.
            var lstPath =  VRFSelector.ViewModel.Model.WelcomeModel.SaveDocPath.GetHistoryList();
            foreach (var item in lstPath)
            {
                    // FileInfo is used only to take the name part of the path, for example "a.vrf"
                    // from a path ending in "\a.vrf".
                    FileInfo fileInfo = new FileInfo(item.Path);
                    PathModel pm = new PathModel{ Name = fileInfo.Name, FilePath = item.Path, FlieType = item.FlieType };
                    // Missing files stay in the list and are flagged, so the view can show them as
                    // missing rather than losing them.
                    if (!System.IO.File.Exists(pm.FilePath))
                    {
                        pm.IsUnExists = true;
                    }
                    else
                    {
                        pm.IsUnExists = false;
                    }
                    RecentFiles.Add(pm);
               
            }
            NewProjectImage1 = "New_1";
            NewProjectImage2 = "New_2";
            OpenProjectImage1 = "Open_1";
            OpenProjectImage2 = "Open_2";
            HelpProjectImage1 = "Help_1";
            HelpProjectImage2 = "Help_2";
            Vision = $"Ver:{AutoUpdate.LocalVersionCode}";
        }
        public string Vision { get; set; }

        public string NewProjectImage1 { get; set; }
        public string NewProjectImage2 { get; set; }

        public string OpenProjectImage1 { get; set; }
        public string OpenProjectImage2 { get; set; }

        public string HelpProjectImage1 { get; set; }
        public string HelpProjectImage2 { get; set; }

        public ObservableCollection<PathModel> RecentFiles { get; set; }

        /// <summary>
        /// 移除选中的元素
        /// </summary>
        /// <param name="path"></param>
        public void RemoveFiles(PathModel path)
        {
            if(path != null)
            {
                RecentFiles.Remove(path);
                // Removing the entry by its path from the saved history as well keeps it from
                // reappearing the next time history is loaded.
                ViewModel.Model.WelcomeModel.SaveDocPath.RemovePath(path.FilePath);
            }
        }

        /// <summary>
        /// 重新加载历史记录文件是否存在
        /// </summary>
        public void ReLoadFileIsExists()
        {
            // Flags are refreshed in place. Each PathModel setter raises a change notification
            // through UpdateProperty, so bound views update without rebuilding the list.
            foreach(var p in RecentFiles)
            {
                if (!System.IO.File.Exists(p.FilePath))
                {
                    p.IsUnExists = true;
                }
                else
                {
                    p.IsUnExists = false;
                }
            }
        }

        /// <summary>
        /// 从最近文件列表中移除指定项
        /// </summary>
        /// <param name="path"></param>
        public void RemoveRecentFilesItem(PathModel path)
        {
            // Only the in-memory list changes here; unlike RemoveFiles, the saved history is left
            // as it was.
            var pathInfo = RecentFiles.FirstOrDefault(item => item == path);
            if (pathInfo != null)
                RecentFiles.Remove(pathInfo);
        }
    }


    [Serializable]
    public class PathModel : BaseViewModel
    {
        /// <summary>
        /// 文件名称
        /// </summary>
        private string name;
        public string Name
        {
            get { return name; }
            set { UpdateProperty(ref name, value); }
        }

        /// <summary>
        /// 短文件路径
        /// </summary>
        private string shortFilePath;
        public string ShortFilePath

        {
            get { return shortFilePath; }
            set { UpdateProperty(ref shortFilePath, value); }
        }
        /// <summary>
        /// 文件路径
        /// </summary>
        private string filePath;
        public string FilePath
        {
            get
            {
                return filePath;
            }
            set
            {
                UpdateProperty(ref filePath, value);
                // Because UpdateProperty runs first, FilePath already returns the new value here,
                // and the display path is derived from it. A 100-character path becomes its first
                // 90 characters plus "...", while a path of 90 characters or fewer is shown whole.
                // The value must be non-null, since its Length is read.
                if (FilePath.Length > 90)
                {
                    ShortFilePath = FilePath.Substring(0, 90) + "...";
                }
                else
                {
                    ShortFilePath = FilePath;
                }
            }
        }

        /// <summary>
        /// 文件类型
        /// </summary>
        private FileType fileType;
        public FileType FlieType
        {
            get { return fileType; }
            set { UpdateProperty(ref fileType, value); }
        }

        /// <summary>
        /// 文件是否丢失
        /// </summary>
        private bool isUnExists;
        public bool IsUnExists
        {
            get { return isUnExists; }
            set { UpdateProperty(ref isUnExists, value); }
        }


       
    }

    /// <summary>
    /// Holds a path paired with a file type, the same two members the constructor reads from each
    /// history entry.
    /// </summary>
    public class HistroyInfo
    {
        public string Path { get; set; }
        public FileType FlieType { get; set; }
    }
}
