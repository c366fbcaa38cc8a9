namespace VRFSelector.Model
{
    /// <summary>
    /// 消息框的对话模型（消息框只持有一个实例）
    /// </summary>
    public class DialogModel
    {
    }
}
