/*
 * Keeps an observable, serializable list of tips that a view can bind to through m_Tips; each tip
 * is a message type, a language key and optional format arguments. Add skips a key that is already
 * present, so that path keeps each key at most once, while AddTip appends without checking. Add,
 * AddTip and Clear take a private lock; Remove, RefreshMes, Copy and SetTips do not. Copy builds a
 * new instance filled with per-tip copies, so removing or adding tips on one list leaves the other
 * unchanged.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using VRFModel.Enum;
namespace VRFModel.Common
{
    /// <summary>
    /// Mes
    /// </summary>
    [Serializable]
    public class Mes:BaseModel
    {
        /// <summary>
        /// Serializes the list changes made by AddTip, Add and Clear; the lock is per instance, so
        /// separate Mes objects never block each other.
        /// </summary>
        private object objLock = new object();
        /// <summary>
        /// Mes提示集合
        /// </summary>
        private ObservableCollection<Tip> _obTips = new ObservableCollection<Tip>();
        /// <summary>
        /// Mes提示集合
        /// </summary>
        public ObservableCollection<Tip> m_Tips
        {
            get
            {
                return _obTips;
            }
            protected set
            {
                UpdateProper<ObservableCollection<Tip>>(ref _obTips, value, "m_Tips");
            }
        }

        /// <summary>
        /// 增加一条提示
        /// </summary>
        /// <param name="tip">提示</param>
        public void AddTip(Tip tip)
        {
            lock (objLock)
                m_Tips.Add(tip);
        }

        /// <summary>
        /// 增加一条提示
        /// </summary>
        /// <param name="type">提示类别</param>
        /// <param name="LangKey">提示字段</param>
        /// <param name="args">格式化参数</param>
        public void Add(MesType type, string LangKey, params object[] args)
        {
            lock (objLock)
            {
                // The duplicate check looks only at the key, so a second Add with the same key but
                // a different type or different arguments is ignored rather than merged.
                if (this.m_Tips.Count(i => i.m_LangKey == LangKey) == 0)
                {
                    // With no format arguments, m_Paramters is left null instead of holding an
                    // empty array.
                    if (args.Count() == 0)
                    {
                        this.m_Tips.Add(new Tip() { m_MesType = type, m_LangKey = LangKey });
                    }
                    else
                    {
                        this.m_Tips.Add(new Tip() { m_MesType = type, m_LangKey = LangKey, m_Paramters = args });
                    }
                }
            }
        }

        /// <summary>
        /// 移除
        /// </summary>
        /// <param name="StartsWithLangKey"></param>
        public void Remove(string StartsWithLangKey)
        {
            // Walks a snapshot list so that removing from m_Tips does not break the enumeration;
            // every tip whose key begins with the prefix goes, e.g. prefix "W_" removes both "W_1"
            // and "W_2".
            foreach (var item in this.m_Tips.ToList())
            {
                if (item != null && item.m_LangKey.StartsWith(StartsWithLangKey))
                {
                    this.m_Tips.Remove(item);
                }
            }
        }

        /// <summary>
        /// 清除所有提示
        /// </summary>
        public void Clear()
        {
            lock (objLock)
            {
                this.m_Tips.Clear();
            }
        }

        /// <summary>
        /// 刷新语言,如果已有消息就提取出来再刷新语言
        /// </summary>
        /// <param name="LangKey"></param>
        public void RefreshMes(string LangKey)
        {
            // Writes the same key into every tip, so afterwards all tips share one key.
            if (this.m_Tips != null)
            {
                foreach (var item in m_Tips)
                {
                    item.m_LangKey = LangKey;
                }
            }
        }
        /// <summary>
        /// 拷贝提示并返回拷贝后的结果
        /// </summary>
        /// <returns>拷贝提示</returns>
        public Mes Copy()
        {
            Mes mes = new Mes();
            foreach (Tip item in this.m_Tips)
            {
                mes.m_Tips.Add(item.Copy());
            }
            return mes;
        }

        public void SetTips(ObservableCollection<Tip> tips)
        { 
            // Stores the given collection itself, not a copy, so later changes the caller makes to
            // it show up in this Mes.
            m_Tips= tips;
        }
    }
}
