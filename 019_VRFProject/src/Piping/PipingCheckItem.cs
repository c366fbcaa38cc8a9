/*
 * Holds the outcome of one piping check: its check type, a limit and an actual length, a pass flag
 * and a list of tips. Each tip carries a message type, a language key and format arguments, and a
 * piping tip can also point at the pipes or connected devices involved. Copy builds an independent
 * duplicate, including copies of every tip.
 */
using System;
using System.Collections.Generic;
using VRFCommon.Units;
using VRFModel.Common;
using VRFModel.Enum;

namespace VRFProject.Piping
{
    [Serializable]
    public class PipingCheckItem:BaseModel
    {
        #region Fields

        private PipingCheckItemType _CheckType;
        private Length _Limit;
        private Length _Actual;
        /// <summary>
        /// A new item counts as passed until a check sets this false.
        /// </summary>
        private bool _IsSuccess = true;
        /// <summary>
        /// Created with the object; the setter is private, so callers add entries through the Add
        /// methods or the list itself.
        /// </summary>
        private List<Tip> _Tips = new List<Tip>();
        #endregion

        #region Properties

        public PipingCheckItemType m_CheckType
        {
            get { return _CheckType; }
            set { UpdateProper(ref _CheckType, value); }
        }

        public Length m_Limit
        {
            get { return _Limit; }
            set { UpdateProper(ref _Limit, value); }
        }

        public Length m_Actual
        {
            get { return _Actual; }
            set { UpdateProper(ref _Actual, value); }
        }

        public bool m_IsSuccess
        {
            get { return _IsSuccess; }
            set { UpdateProper(ref _IsSuccess, value); }
        }

        public List<Tip> m_Tips
        {
            get { return _Tips; }
            private set { UpdateProper(ref _Tips, value); }
        }

        #endregion
        #region public methods



        /// <summary>
        /// Adds a plain tip that refers to no pipes or devices; args are stored as the tip's
        /// parameters.
        /// </summary>
        public void AddTip(MesType type, string LangKey, params object[] args)
        {
            var tip = new Tip()
                {
                    m_MesType = type,
                    m_LangKey = LangKey,
                    m_Paramters = args
                };
            m_Tips.Add(tip);
        }

        /// <summary>
        /// PipingTip is added to a Tip list, so it is a Tip subtype; this overload sets only the
        /// pipes and leaves m_Devs unset.
        /// </summary>
        public void AddPipingTip(MesType type, string LangKey, List<PipingComponent.BasePipe> ltPipes, params object[] args)
        {
            var tip = new PipingTip()
                {
                    m_MesType = type,
                    m_LangKey = LangKey,
                    m_Pipes = ltPipes,
                    m_Paramters = args
                };
            m_Tips.Add(tip);
        }

        /// <summary>
        /// Device-only overload; m_Pipes stays unset.
        /// </summary>
        public void AddPipingTip(MesType type, string LangKey,List<PipingComponent.BaseConnDev> ltDevs, params object[] args)
        {
            var tip = new PipingTip()
            {
                m_MesType = type,
                m_LangKey = LangKey,
                m_Devs = ltDevs,
                m_Paramters = args
            };
            m_Tips.Add(tip);
        }

        public void AddPipingTip(MesType type, string LangKey,
           List<PipingComponent.BasePipe> ltPipes, List<PipingComponent.BaseConnDev> ltDevs, 
           params object[] args)
        {
            var tip = new PipingTip()
            {
                m_MesType = type,
                m_LangKey = LangKey,
                m_Pipes = ltPipes,
                m_Devs = ltDevs,
                m_Paramters = args
            };
            m_Tips.Add(tip);
        }

        /// <summary>
        /// Writes the backing fields directly rather than going through the property setters, and
        /// copies each tip so the two lists share no Tip objects.
        /// </summary>
        public PipingCheckItem Copy()
        {
            var item = new PipingCheckItem();
            item._CheckType = _CheckType;
            item._Limit = _Limit.Copy();
            item._Actual = _Actual.Copy();
            item._IsSuccess = _IsSuccess;
            foreach (var tip in _Tips)
            {
                item._Tips.Add(tip.Copy());
            }
            return item;
        }
        #endregion
    }
}
