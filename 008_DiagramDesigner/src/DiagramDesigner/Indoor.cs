/*
 * An indoor unit item. The content constructor makes a real unit with a border and padding. The id
 * constructor makes an empty placeholder under the branch with that id. A drag dropped on the
 * placeholder's grid cell replaces it with the dropped item.
 */
using System;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows;

namespace DiagramDesigner
{
    /// <summary>
    /// Indoor 代表一个室内机
    /// </summary>
    [Serializable]
    public class Indoor : DesignerItem
    {
		bool isEmpty=false;
		public Indoor(FrameworkElement content)
        {
			Content = content;
            MyBorderTickness = new Thickness(1);
            MyPaddingTickness = new Thickness(5);
            this.Width = 60;
            this.Height = 30;
		}
		/// <summary>
		/// Placeholder constructor. The id is the parent branch, so the placeholder keeps that
		/// branch's slot until an item is dropped on it.
		/// </summary>
		public Indoor(Guid id)
		{
			this.GroupParentId = id;
			this.IsGroup = true;
			this.IsEmpty = true;
			Image im = new Image();
			im.Stretch = Stretch.Fill;
			im.IsHitTestVisible = false;
			// Same 60 by 30 size as a real unit, so the placeholder fills the same grid slot.
			im.Width = 60;im.Height = 30;
			im.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri(LoadImg("emptyIndoor.png"), UriKind.RelativeOrAbsolute));
			Content = im;
			this.Width = 60;
			this.Height = 30;
		}
		/// <summary>
		/// 该室内为空室内
		/// 起到连接的作用
		/// 不要体现为设备
		/// </summary>
		public bool IsEmpty { get => isEmpty; set => isEmpty = value; }
		/// <summary>
		/// The path is built under the process's current working directory. If the file is not
		/// there, an empty string is returned instead of a path.
		/// </summary>
		private static string LoadImg(string path)
		{
			string imgPath = "\\Resourse\\Image\\compant\\";
			string imgName = System.Environment.CurrentDirectory + imgPath + path;
			if (System.IO.File.Exists(imgName))
			{
				return imgName;
			}
			else
			{
				return string.Empty;
			}
		}
	}
}
