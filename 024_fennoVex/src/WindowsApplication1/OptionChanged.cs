/*
 * Handler signature pairing a sender with OptionEventArgs for menu updates.
 */
using System;

namespace WindowsApplication1
{
    public delegate void OptionChanged(Object sender, OptionEventArgs e);//菜单发生更新时，在显示前触发的事件
}
