/*
 * Holds the data of one hot-water generator model: capacity, power and water volume, type, size,
 * weight, power supply, model strings, fall to the outdoor unit, image, name, and the ids of the
 * outdoor-unit series it may pair with. IsAvailable checks a series id against that list. There
 * are two ways to duplicate a generator. CloneObject assigns only part of the properties, as they
 * are. Copy passes the unit, size and supply values through their own Copy methods, carries over
 * the id and gives the duplicate a new Guid.
 */
using System;
using System.Collections.Generic;

namespace VRFModel.HotWater
{
    [Serializable]
    public class Generator
    {
        /// <summary>
        /// 唯一ID  // 备用
        /// </summary>
        public Guid m_GuidSelf { get; set; }
        int _GID;
        public int m_GID
        {
            get { return _GID; }
            set { _GID = value; }
        }
        VRFCommon.Units.Energy _capacity;
        public VRFCommon.Units.Energy m_capacity
        {
            get { return _capacity; }
            set { _capacity = value; }
        }
        VRFCommon.Units.Energy _Power;
        public VRFCommon.Units.Energy m_power
        {
            get { return _Power; }
            set { _Power = value; }
        }
        VRFCommon.Units.Volume _MaxWater;
        public VRFCommon.Units.Volume m_MaxWater
        {
            get { return _MaxWater; }
            set { _MaxWater = value; }
        }
        VRFModel.Enum.GeneratorType _GeneratorType;
        public VRFModel.Enum.GeneratorType m_GeneratorType
        {
            get { return _GeneratorType; }
            set { _GeneratorType = value; }
        }
        Common.Size _Size;
        public Common.Size m_Size
        {
            get { return _Size; }
            set { _Size = value; }
        }
        VRFCommon.Units.Weight _NetWeight;
        public VRFCommon.Units.Weight m_NetWeight
        {
            get { return _NetWeight; }
            set { _NetWeight = value; }
        }
        Common.ElectricSource _ElectricSource;
        public Common.ElectricSource m_ElectricSource
        {
            get { return _ElectricSource; }
            set { _ElectricSource = value; }
        }
        string _strUnitModelCustomer;
        public string m_UnitModelCustomer
        {
            get { return _strUnitModelCustomer; }
            set
            {
                _strUnitModelCustomer = value; 
            }
        }
        string _strUnitModel;
        public string m_UnitModel
        {
            get { return _strUnitModel; }
            set { _strUnitModel = value; }
        }
        VRFCommon.Units.Length _FallToODU;
        public VRFCommon.Units.Length m_FallToODU
        {
            get { return _FallToODU; }
            set { _FallToODU = value; }
        }

        string _strImgName;
        public string m_strImgName
        {
            get { return _strImgName; }
            set { _strImgName = value; }
        }
        string _strGName;

        public string m_strGName
        {
            get { return _strGName; }
            set { _strGName = value; }
        }

        List<int> _OduSeriesIDs;
        /// <summary>
        /// The list is created on first read when null, so this getter never returns null, even
        /// after the setter is given null. IsAvailable relies on this to loop without a null check.
        /// </summary>
        public List<int> m_OduSeriesIDs
        {
            get
            {
                if (_OduSeriesIDs == null)
                    _OduSeriesIDs = new List<int>();

                return _OduSeriesIDs;
            }
            set { _OduSeriesIDs = value; }
        }

        /// <summary>
        /// Scans m_OduSeriesIDs in order for an equal id. An empty list gives false, and duplicate
        /// entries change nothing. For example, with the list {3, 7}, IsAvailable(7) returns true
        /// and IsAvailable(5) returns false.
        /// </summary>
        public Boolean IsAvailable(int seriesID)
        {
            foreach (int id in m_OduSeriesIDs)
            {
                if (id == seriesID)
                    return true;
            }
            return false;
        }    

        /// <summary>
        /// Sets the new generator's properties one by one without calling Copy. m_GID, m_capacity,
        /// m_power, m_MaxWater and m_GuidSelf are not assigned and keep their defaults.
        /// </summary>
        public Generator CloneObject()
        {
            Generator generator = new Generator();
            generator.m_ElectricSource = this.m_ElectricSource;
            generator.m_FallToODU = this.m_FallToODU;
            generator.m_GeneratorType = this.m_GeneratorType;
            generator.m_NetWeight = this.m_NetWeight;
            generator.m_Size = this.m_Size;
            generator.m_strImgName = this.m_strImgName;
            generator.m_UnitModel = this.m_UnitModel;
            generator.m_UnitModelCustomer = this.m_UnitModelCustomer;
            generator.m_strGName = this.m_strGName;
            // Only the list reference is assigned, so the clone and this generator use one list.
            // Adding a series id to either changes both.
            generator.m_OduSeriesIDs = this.m_OduSeriesIDs;
            return generator;
        }

        /// <summary>
        /// 复制对象
        /// </summary>
        public Generator Copy()
        {
            Generator newObj = new Generator();
            newObj._GeneratorType = _GeneratorType;
            newObj._strUnitModelCustomer = _strUnitModelCustomer;
            newObj._strUnitModel = _strUnitModel;
            // Unlike CloneObject, the size, weight, supply, fall, capacity, power and water values
            // each go through their own Copy.
            newObj._Size = _Size.Copy();
            newObj._NetWeight = _NetWeight.Copy();
            newObj._ElectricSource = _ElectricSource.Copy();
            newObj._FallToODU = _FallToODU.Copy();
            newObj._GID = _GID;
            newObj._capacity = _capacity.Copy();
            newObj._Power = _Power.Copy();
            newObj._MaxWater = _MaxWater.Copy();
            newObj._strImgName = _strImgName;
            newObj._strGName = _strGName;
            // Each copy gets a new Guid, so it differs from its source in m_GuidSelf while keeping
            // the same m_GID.
            newObj.m_GuidSelf = Guid.NewGuid();
            // This reads through the lazy getter, so the copy receives this generator's list
            // instance, created here if it was null, and the two share it.
            newObj.m_OduSeriesIDs = m_OduSeriesIDs;
            return newObj;
        }
    }
}
