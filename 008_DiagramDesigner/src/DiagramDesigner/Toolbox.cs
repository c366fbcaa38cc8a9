using System;
using System.Windows.Controls;
using System.Windows;

namespace DiagramDesigner
{
	/// <summary>
	/// The Toolbox control has a Scroller so all the ToolboxItems in it can be seen.
	/// </summary>
	[Serializable]
	public class Toolbox : ItemsControl
	{
		private Size defaultItemSize = new Size(65, 65);

		public Size DefaultItemSize
		{
			get { return this.defaultItemSize; }
			set { this.defaultItemSize = value; }
		}
		/// <summary>
		/// 重写容器返回值
		/// </summary>
		protected override DependencyObject GetContainerForItemOverride()
		{
			//返回一个设备实例
			return new ToolboxItem();
		}

		/// <summary>
		/// 重写获取依赖对象的容器
		/// </summary>
		protected override bool IsItemItsOwnContainerOverride(object item)
		{
			// Items that are already ToolboxItem are used directly. Anything else gets wrapped in
			// a new ToolboxItem.
			return item is ToolboxItem;
		}
	}
}
