/*
 * Serializable model of a hot water generator in a system: its type, ratings, dimensions, model
 * names and image, plus a list of controllers. The controller methods keep that list in step with
 * the database's standard controller or with a caller's choice. Only the controller list is set
 * through UpdateProper; every other property is stored directly.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using VRFCommon;
using VRFCommon.Units;
using VRFDataBase;
using VRFModel.BMS;
using VRFModel.Common;
using VRFModel.Enum;
using VRFProject;
using VRFProject.IndoorUnit;
using VRFProject.BMS;
using VRFProject.OutdoorUnit;
using VRFProject.Project;
using VRFProject.Wring;

namespace VRFModel.HotWater
{
    [Serializable]
    public class SystemGenerator : BaseModel
    {
        private ObservableCollection<Controller> _obController = new ObservableCollection<Controller>();

        public Guid m_GuidSelf { get; set; }

        private GeneratorType _GeneratorType;
        private int _GID;
        private Energy _capacity;
        private Energy _Power;
        private Volume _MaxWater;
        private Size _Size;
        private Weight _NetWeight;
        private ElectricSource _ElectricSource;
        private Length _FallToODU;
        private string _strImgName;
        private string _strGName;

        public int m_GID
        {
            get { return _GID; }
            set
            {
                _GID = value;
            }
        }
        public Energy m_capacity
        {
            get { return _capacity; }
            set
            {
                _capacity = value;
            }
        }
        public Energy m_power
        {
            get { return _Power; }
            set
            {
                _Power = value;
            }
        }
        public Volume m_MaxWater
        {
            get { return _MaxWater; }
            set
            {
                _MaxWater = value;
            }
        }

        public GeneratorType m_GeneratorType
        {
            get { return _GeneratorType; }
            set
            {
                _GeneratorType = value;
            }
        }

        private string _strUnitModelCustomer;
        private string _strUnitModel;
        public Size m_Size
        {
            get { return _Size; }
            set
            {
                _Size = value;
            }
        }
        public Weight m_NetWeight
        {
            get { return _NetWeight; }
            set
            {
                _NetWeight = value;
            }
        }
        public ElectricSource m_ElectricSource
        {
            get { return _ElectricSource; }
            set
            {
                _ElectricSource = value;
            }
        }
        public string m_UnitModelCustomer
        {
            get { return _strUnitModelCustomer; }
            set { _strUnitModelCustomer = value; }
        }
        public string m_UnitModel
        {
            get { return _strUnitModel; }
            set
            {
                _strUnitModel = value;
            }
        }

        public Length m_FallToODU
        {
            get { return _FallToODU; }
            set { _FallToODU = value; }
        }
        public string m_strImgName
        {
            get { return _strImgName; }
            set { _strImgName = value; }
        }
        public string m_strGName
        {
            get { return _strGName; }
            set { _strGName = value; }
        }

        public ObservableCollection<Controller> m_obController
        {
            get { return _obController; }
            set
            {
                UpdateProper(ref _obController, value, "m_obController");
            }
        }
      

        /// <summary>
        /// Copies the electric source, fall to ODU, type, weight, size, image, model names and name
        /// into a new Generator; other fields, including the GUID, ID, ratings and controllers, are
        /// not copied.
        /// </summary>
        public Generator CloneObject()
        {
            Generator gen = new Generator();
            gen.m_ElectricSource = m_ElectricSource;
            gen.m_FallToODU = m_FallToODU;
            gen.m_GeneratorType = m_GeneratorType;
            gen.m_NetWeight = m_NetWeight;
            gen.m_Size = m_Size;
            gen.m_strImgName = m_strImgName;
            gen.m_UnitModel = m_UnitModel;
            gen.m_UnitModelCustomer = m_UnitModelCustomer;
            gen.m_strGName = m_strGName;
            return gen;
        }

        /// <summary>
        /// Looks up the standard controller for the current project's area, the generator type and
        /// the unit model. The list is cleared first, so when no standard controller exists it ends
        /// up empty.
        /// </summary>
        public void SelectStandardController()
        {
            DBControllerHelper dbHelper = DBControllerHelper.GetInstance();
            iProjectContainerHelpr project_helper = ProjectContainerHelpr.GetInstance();
            // Throws InvalidOperationException when no project is open, before the controller list
            // is touched.
            Area area = project_helper.GetCurrArea();
            Controller recController = new Controller();
            recController = dbHelper.GetStandardController((int)area, m_GeneratorType, m_UnitModel);

            m_obController.Clear();
            if (recController != null)
            {
                m_obController.Add(recController);
            }
        }

        /// <summary>
        /// Replaces the whole list; an empty argument leaves the generator with no controllers.
        /// </summary>
        public void ChangeController(List<Controller> ltController)
        {
            //修改前先把存储的数据清除
            m_obController.Clear();

            foreach (Controller controller in ltController)
            {
                m_obController.Add(controller);
            }
        }

        public void DelController(Controller controller)
        {
            // Matches by model name rather than by reference, and removes only the first
            // controller with that model.
            Controller delController = m_obController.FirstOrDefault<Controller>(item => item.m_Model == controller.m_Model);
            if (delController != null)
            {
                m_obController.Remove(delController);
            }
        }
    }
}
