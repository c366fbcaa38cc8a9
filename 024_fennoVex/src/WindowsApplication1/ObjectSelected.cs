/*
 * Handler signature for selection events, passing PropertyEventArgs to listeners.
 */
using System;

namespace WindowsApplication1
{
    public delegate void ObjectSelected(Object sender, PropertyEventArgs e);//选中对象时触发的事件：触发后出属性面板，用于参数的修改，出框后再触发，用于更新连线
}
