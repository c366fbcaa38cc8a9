/*
 * Serializable controller panel record whose copy methods build new instances with a fresh
 * Guid_New. Guid is set once per instance and is never copied. The dictionary-based Copy uses the
 * source's Guid_New as a key, so multi-control sources sharing a key end up sharing one new
 * Guid_New. A first-panel entry is stored the first time such a key is seen, and later copies
 * under that key are cloned from that stored entry.
 */
using System;
using System .Collections .Generic;
using System .Linq;
using System .Text;
using VRFModel.Enum;

namespace VRFModel.BMS
{
    [Serializable]
    public class Controller
    {
        /// <summary>
        /// 系统面板
        /// </summary>
        private Guid Guid_ctr = Guid.NewGuid();
        /// <summary>
        /// Set by the field initializer when any instance is created; no copy method carries it
        /// over, so every copy has its own Guid.
        /// </summary>
        public Guid Guid
        {
            get { return Guid_ctr; }
        }

        /// <summary>
        /// Assigned by every copy method; in the dictionary-based Copy it is the value that links
        /// the copies of one multi-control group.
        /// </summary>
        public Guid Guid_New { get; set; }

        /// <summary>
        /// 面板描述
        /// </summary>
        public string m_name { get; set; }

        /// <summary>
        /// 面板ID
        /// </summary>
        public string m_ID { get; set; }

        /// <summary>
        /// 面板类型
        /// </summary>
        public string m_Model { get; set; }

        /// <summary>
        /// 面板类型
        /// </summary>
        public string m_ModelCustomer { get; set; }

        /// <summary>
        /// 标准面板
        /// </summary>
        public bool m_IsStandard { get; set; }

        /// <summary>
        /// 图片
        /// </summary>
        public string m_Image { get; set; }

        /// <summary>
        /// 是否是多控
        /// </summary>
        public bool m_IsMultiControl { get; set; }

        /// <summary>
        /// 是不是多控第一个IDU
        /// </summary>
        public bool m_IsFirstIDUControl { get; set; }

        /// <summary>
        /// 面板分类
        /// </summary>
        public ControllerType m_ControllerType { get; set; }
        /// <summary>
        /// Copies only the descriptive fields and gives a fresh Guid_New; m_IsMultiControl and
        /// m_IsFirstIDUControl stay false, and Copy sets them afterwards where needed.
        /// </summary>
        public Controller CopyController()
        {
            Controller o_newController = new Controller();
            o_newController.Guid_New = Guid.NewGuid();
            o_newController.m_ControllerType = this.m_ControllerType;
            o_newController.m_ID = this.m_ID;
            o_newController.m_IsStandard = this.m_IsStandard;
            o_newController.m_Model = this.m_Model;
            o_newController.m_ModelCustomer = this.m_ModelCustomer;
            o_newController.m_name = this.m_name;
            o_newController.m_Image = this.m_Image;
            return o_newController;
        }
        /// <summary>
        /// 拷贝自己
        /// </summary>
        /// <returns></returns>
        public Controller Copy(ref Dictionary<Guid, Controller> ListofMultiControl)
        {
            // Example: sources A and B share Guid_New K. Copying A stores an entry under K whose
            // Guid_New is a new value N, and returns a copy carrying N. Copying B then finds K and
            // returns a clone carrying N with B's own first flag.
            Controller o_newController = new Controller();
            o_newController.Guid_New = Guid.NewGuid();
            o_newController.m_ControllerType = this.m_ControllerType;
            o_newController.m_ID = this.m_ID;
            o_newController.m_IsStandard = this.m_IsStandard;
            o_newController.m_Model = this.m_Model;
            o_newController.m_ModelCustomer = this.m_ModelCustomer;
            o_newController.m_name = this.m_name;
            o_newController.m_IsMultiControl = this.m_IsMultiControl;
            o_newController.m_IsFirstIDUControl = this.m_IsFirstIDUControl;
            o_newController.m_Image = this.m_Image;
            // A source that is not multi-control skips the dictionary and returns the plain copy.
            if (this.m_IsMultiControl) //如果是多控
            {
                if (!ListofMultiControl.ContainsKey(this.Guid_New)) //检查是否已经存在第一个IDU的面板
                {
                    if (this.m_IsFirstIDUControl) //判断是不是第一个IDU
                    {
                        // The stored entry is the same object that is returned, so later changes
                        // to either one show in both.
                        ListofMultiControl.Add(this.Guid_New, o_newController); //也就任, 如果一开始选择第一控制面板的时候 ,就加入到临时把面板里面
                    }
                    else
                    {
                        // When a non-first source comes first, a separate controller marked as
                        // first is stored with the copy's Guid_New. The returned copy keeps its
                        // own first flag false.
                        Controller o_FirstController = o_newController.CopyController();
                        o_FirstController.m_IsFirstIDUControl = true;
                        o_FirstController.Guid_New = o_newController.Guid_New;  //如果第一面板不存在,也就是说没有点击第一面板，直接选择的别的面板的,那么就创建一个一样的面板，但是拥有相同的GUID作为第一面板
                        o_FirstController.m_IsMultiControl = this.m_IsMultiControl;
                        // Add throws on a duplicate key; the ContainsKey test above rules that
                        // out.
                        ListofMultiControl.Add(this.Guid_New, o_FirstController);
                    }
                }
                else if(ListofMultiControl.ContainsKey(this.Guid_New))
                {
                    // Clones the stored entry rather than this source, so the descriptive fields
                    // come from the first source copied under this key, while the flags come from
                    // this source.
                    Controller o_FirstController = ListofMultiControl[this.Guid_New];
                    Controller o_Returncontroller = o_FirstController.CopyController();
                    // CopyController gave a fresh Guid_New; overwriting it with the stored value
                    // ties this copy to its group.
                    o_Returncontroller.Guid_New = o_FirstController.Guid_New;
                    o_Returncontroller.m_IsFirstIDUControl = this.m_IsFirstIDUControl;
                    o_Returncontroller.m_IsMultiControl = this.m_IsMultiControl;
                    return o_Returncontroller;
                }
            }
            return o_newController;
        }
        /// <summary>
        /// 拷贝自己
        /// </summary>
        /// <returns></returns>
        public Controller Copy()
        {
            // Copies the same fields as the dictionary-based Copy but without group handling, so
            // multi-control copies made here each get an unrelated Guid_New.
            Controller o_newController = new Controller();
            o_newController.Guid_New = Guid.NewGuid();
            o_newController.m_ControllerType = this.m_ControllerType;
            o_newController.m_ID = this.m_ID;
            o_newController.m_IsStandard = this.m_IsStandard;
            o_newController.m_Model = this.m_Model;
            o_newController.m_ModelCustomer = this.m_ModelCustomer;
            o_newController.m_name = this.m_name;
            o_newController.m_IsMultiControl = this.m_IsMultiControl;
            o_newController.m_IsFirstIDUControl = this.m_IsFirstIDUControl;
            o_newController.m_Image = this.m_Image;
            return o_newController;
        }
    }
}
