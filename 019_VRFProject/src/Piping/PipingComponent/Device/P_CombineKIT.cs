/*
 * Groups two or three P_KIT units that are built from one AHUKIT indoor unit whose model, customer
 * model and capacity-switch strings are joined with '+'. The kits are held both in
 * m_KIT_1..m_KIT_3 and in KIT_List, in the same order. The device listens to its IDU's
 * PropertyChanged and raises CombineKITHaveChangedToSingleUnitEvent when the unit stops being a
 * component AHUKIT. After deserialization it rebuilds the list and reorders the kits and their
 * branch pipes when the first kit has less capacity than the second. Copy clones the device and
 * its kits through a shared guid map.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using VRFModel.Enum;
using VRFModel.IndoorUnit;

namespace VRFProject.Piping.PipingComponent.Device
{
    [Serializable]
    public class P_CombineKIT : P_IDU
    {

        #region ConstructFunction

        public P_CombineKIT(VRFProject.IndoorUnit.SystemIDU IDU)
            : base(IDU)
        {
            this.m_DevType = Enum.DevType.CombineKIT;
            AHUKIT ahukit = IDU.m_IDUInfo as AHUKIT;
            if (ahukit != null)
            {
                this.m_AHU = ahukit.m_AHU;
            }
            this.InitKitList();
            // This calls the base class ReleaseRefer, not this class's override.
            base.ReleaseRefer();
            // Removing the handler before adding it keeps the handler attached to the IDU at most
            // once.
            IDU.PropertyChanged -= new PropertyChangedEventHandler(IDU_PropertyChanged);
            IDU.PropertyChanged += new PropertyChangedEventHandler(IDU_PropertyChanged);
        }

        /// <summary>
        /// Splits the three '+'-joined strings in parallel and builds the kits in reverse order.
        /// For example, "A+B" gives KIT_1 = B and KIT_2 = A. Any part count other than two takes
        /// the three-kit path, which reads indices 0 to 2. m_IDUInfo must be an AHUKIT, and the
        /// three strings must split into the same number of parts, or the cast or an index fails.
        /// </summary>
        private void InitKitList()
        {
            // Clearing first lets a repeat call rebuild the list rather than append to it.
            this.KIT_List.Clear();
            AHUKIT ahu_kit = this.m_IDU.m_IDUInfo as AHUKIT;
            string[] strModels = ahu_kit.m_strModel.Split('+');
            string[] strModels_C = ahu_kit.m_strModelCustomer.Split('+');
            string[] strCapSwitch = ahu_kit.m_strCapaSwitch.Split('+');
            if (strModels.Length == 2)
            {
                m_KIT_1 = new P_KIT(this.m_IDU, strModels[1].Trim(), strModels_C[1].Trim(), strCapSwitch[1].Trim(), ahu_kit.m_strImgName);
                m_KIT_2 = new P_KIT(this.m_IDU, strModels[0].Trim(), strModels_C[0].Trim(), strCapSwitch[0].Trim(), ahu_kit.m_strImgName);

                this.KIT_List.Add(this._KIT_1);
                this.KIT_List.Add(this._KIT_2);
            }
            else
            {
                m_KIT_1 = new P_KIT(this.m_IDU, strModels[2].Trim(), strModels_C[2].Trim(), strCapSwitch[2].Trim(), ahu_kit.m_strImgName);
                m_KIT_2 = new P_KIT(this.m_IDU, strModels[1].Trim(), strModels_C[1].Trim(), strCapSwitch[1].Trim(), ahu_kit.m_strImgName);
                m_KIT_3 = new P_KIT(this.m_IDU, strModels[0].Trim(), strModels_C[0].Trim(), strCapSwitch[0].Trim(), ahu_kit.m_strImgName);

                this.KIT_List.Add(this._KIT_1);
                this.KIT_List.Add(this._KIT_2);
                this.KIT_List.Add(this._KIT_3);
            }
        }

        #endregion

        public P_CombineKIT() { }

        private bool _IsConnectCombinedBranch;
        public bool m_IsConnectCombinedBranch
        {
            get { return this._IsConnectCombinedBranch; }
            set
            {
                UpdateProper<bool>(ref _IsConnectCombinedBranch, value, "m_IsConnectCombinedBranch");
            }
        }



        #region Connect To AHU

        /// <summary>
        /// KIT到AHU的距离
        /// </summary>
        private double _KIT_TO_AHU_Width;
        public double KIT_TO_AHU_Width
        {
            get { return _KIT_TO_AHU_Width; }
            set
            {
                UpdateProper<double>(ref _KIT_TO_AHU_Width, value, "KIT_TO_AHU_Width");
            }
        }

        private VRFModel.IndoorUnit.AHU _AHU = new AHU();
        public AHU m_AHU
        {
            get
            {
                if (_AHU == null)
                {
                    _AHU = new AHU();
                }
                return _AHU;
            }
            set
            {
                UpdateProper<AHU>(ref _AHU, value, "m_AHU");
            }
        }

        #endregion

        #region KIT

        private P_KIT _KIT_1;
        public P_KIT m_KIT_1
        {
            get { return _KIT_1; }
            set
            {
                UpdateProper<P_KIT>(ref _KIT_1, value, "m_KIT_1");
            }
        }

        private P_KIT _KIT_2;
        public P_KIT m_KIT_2
        {
            get { return _KIT_2; }
            set
            {
                UpdateProper<P_KIT>(ref _KIT_2, value, "m_KIT_2");
            }
        }

        private P_KIT _KIT_3;
        public P_KIT m_KIT_3
        {
            get { return _KIT_3; }
            set
            {
                UpdateProper<P_KIT>(ref _KIT_3, value, "m_KIT_3");
            }
        }

        /// <summary>
        /// Holds the same P_KIT objects as m_KIT_1..m_KIT_3, in the same order. RefreshKitList
        /// swaps entries in both places so they stay in step.
        /// </summary>
        private List<P_KIT> kit_List = new List<P_KIT>();
        public List<P_KIT> KIT_List
        {
            get { return kit_List; }
            set
            {
                UpdateProper<List<P_KIT>>(ref kit_List, value, "KIT_List");
            }
        }

        #endregion

        #region OnDeserialized
        /// <summary>
        /// Rebuilds KIT_List from the individual kit fields only when the list is null. The
        /// additions are nested, so a kit is added only if every earlier kit is present.
        /// </summary>
        [System.Runtime.Serialization.OnDeserialized]
        internal void OnDeserializingMethod(System.Runtime.Serialization.StreamingContext Context)
        {
            if (this.KIT_List == null)
            {
                KIT_List = new List<P_KIT>();
                if (this.m_KIT_1 != null)
                {
                    this.KIT_List.Add(this.m_KIT_1);
                    if (this.m_KIT_2 != null)
                    {
                        this.KIT_List.Add(this.m_KIT_2);
                        if (this.m_KIT_3 != null)
                        {
                            this.KIT_List.Add(this.m_KIT_3);
                        }
                    }
                }
            }
            if (this.m_IDU != null)
            {
                // Reattaches the IDU handler on the deserialized object, as the constructor does
                // for new objects.
                this.m_IDU.PropertyChanged += new PropertyChangedEventHandler(IDU_PropertyChanged);
            }
            foreach (var item in this.KIT_List)
            {
                // Kits without an IDU inherit this device's IDU.
                if (item.m_IDU == null)
                {
                    item.m_IDU = this.m_IDU;
                }
            }
            // Reads KIT_List[1], so at least two kits must exist. When the first kit's capacity is
            // below the second's, RefreshKitList is run to reorder them.
            if (this.KIT_List[0].m_douUnitCapa.CalcValue < this.KIT_List[1].m_douUnitCapa.CalcValue)
            {
                RefreshKitList();
            }
        }
        #endregion


        #region 当KIT室内机型号的容量属性发生变化时 事件

        /// <summary>
        /// Raised with the IDU when its info is replaced by something that is no longer a component
        /// AHUKIT, so subscribers can treat it as a single unit.
        /// </summary>
        public delegate void CombineKITHaveChangedToSingleUnitHandler(VRFProject.IndoorUnit.SystemIDU idu);
        public event CombineKITHaveChangedToSingleUnitHandler CombineKITHaveChangedToSingleUnitEvent;

        /// <summary>
        /// Reorders the kits by capacity and moves the branch pipes with them. With two kits whose
        /// capacities are 2.8 and 5.6, the kits become 5.6 then 2.8 and branch.m_Pipe1 and m_Pipe2
        /// are exchanged. With three kits, the test compares kits 0 and 1, but the swap exchanges
        /// kits 0 and 2 and exchanges branch.m_Pipe1 with branch_Y.m_Pipe2.
        /// </summary>
        private void RefreshKitList()
        {
            if (this.KIT_List.Count == 2)
            {
                // The first kit's upstream device is expected to be a BranchYCombinedKIT; the cast
                // and the accesses that follow rely on it.
                BranchYCombinedKIT branch = this.KIT_List[0].m_UpstreamDev as BranchYCombinedKIT;

                // The gas-low dimensions on both outlets are reset to a new PipeDimension whether
                // or not a swap follows.
                branch.m_Pipe1.m_douGaseLow = new VRFCommon.Units.PipeDimension();
                branch.m_Pipe2.m_douGaseLow = new VRFCommon.Units.PipeDimension();

                if (this.KIT_List[0].m_douUnitCapa.CalcValue < this.KIT_List[1].m_douUnitCapa.CalcValue)
                {
                    P_KIT temKit = this.KIT_List[0];
                    this.KIT_List[0] = this.KIT_List[1];
                    this.KIT_List[1] = temKit;
                    // The named kit fields are reassigned so they match the swapped list order.
                    this.m_KIT_1 = this.KIT_List[0];
                    this.m_KIT_2 = this.KIT_List[1];
                    CuPipe temPipe = branch.m_Pipe1;
                    branch.m_Pipe1 = branch.m_Pipe2;
                    branch.m_Pipe2 = temPipe;
                }
            }
            else if (this.KIT_List.Count == 3)
            {
                BranchYCombinedKIT branch = this.KIT_List[0].m_UpstreamDev as BranchYCombinedKIT;
                branch.m_Pipe1.m_douGaseLow = new VRFCommon.Units.PipeDimension();
                branch.m_Pipe2.m_douGaseLow = new VRFCommon.Units.PipeDimension();

                // In the three-kit layout, the second kit sits behind a BranchY, and both of its
                // outlets are reset too.
                BranchY branch_Y = this.KIT_List[1].m_UpstreamDev as BranchY;
                branch_Y.m_Pipe1.m_douGaseLow = new VRFCommon.Units.PipeDimension();
                branch_Y.m_Pipe2.m_douGaseLow = new VRFCommon.Units.PipeDimension();
                if (this.KIT_List[0].m_douUnitCapa.CalcValue < this.KIT_List[1].m_douUnitCapa.CalcValue)
                {

                    P_KIT temKit = this.KIT_List[0];
                    this.KIT_List[0] = this.KIT_List[2];
                    this.KIT_List[2] = temKit;
                    this.m_KIT_1 = this.KIT_List[0];
                    this.m_KIT_3 = this.KIT_List[2];

                    CuPipe temPipe = branch.m_Pipe1;
                    branch.m_Pipe1 = branch_Y.m_Pipe2;
                    branch_Y.m_Pipe2 = temPipe;
                }
            }
        }


        /// <summary>
        /// Only changes to m_IDUInfo are handled. The event fires when the type is AHUKIT and the
        /// info either is not an AHUKIT object or has m_bIsComponent set to false. Any other type
        /// does nothing.
        /// </summary>
        void IDU_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "m_IDUInfo":
                    if (this.m_IDU.m_IDUInfo.m_IDUType == IDUType.AHUKIT)
                    {
                        AHUKIT ahuKit = this.m_IDU.m_IDUInfo as AHUKIT;
                        if (ahuKit == null)
                        {
                            if (CombineKITHaveChangedToSingleUnitEvent != null)
                            {
                                CombineKITHaveChangedToSingleUnitEvent(this.m_IDU);
                            }
                        }
                        else
                        {
                            if (!ahuKit.m_bIsComponent)
                            {
                                if (CombineKITHaveChangedToSingleUnitEvent != null)
                                {
                                    CombineKITHaveChangedToSingleUnitEvent(this.m_IDU);
                                }
                            }
                        }
                    }
                    break;
            }
        }

        #endregion


        /// <summary>
        /// Detaches the IDU handler without calling the base implementation. m_IDU must be non-null
        /// here.
        /// </summary>
        public override void ReleaseRefer()
        {
            this.m_IDU.PropertyChanged -= new PropertyChangedEventHandler(IDU_PropertyChanged);
        }


        /// <summary>
        /// Follows the shared copy pattern. The copy is created with the parameterless constructor,
        /// so InitKitList and the event subscription are not run for it. Both are rebuilt here from
        /// the copied IDU and the copied kits.
        /// </summary>
        public override BaseConnDev Copy(ref Dictionary<Guid, VRFModel.Common.BaseModel> ListOfGuid)
        {
            P_CombineKIT P_CombineKIT = new P_CombineKIT();
            if (!ListOfGuid.ContainsKey(this.m_GuidSelf))
            {
                P_CombineKIT.m_GuidSelf = Guid.NewGuid();
                ListOfGuid.Add(this.m_GuidSelf, P_CombineKIT);
                P_CombineKIT.m_DevType = this.m_DevType;
                P_CombineKIT.m_ReferPoisiton = this.m_ReferPoisiton;
                if (this.m_UpstreamDev != null)
                {
                    if (!ListOfGuid.ContainsKey(this.m_UpstreamDev.m_GuidSelf))
                    {
                        P_CombineKIT.m_UpstreamDev = this.m_UpstreamDev.Copy(ref ListOfGuid);
                    }
                    else
                    {
                        P_CombineKIT.m_UpstreamDev = ListOfGuid[this.m_UpstreamDev.m_GuidSelf] as BaseConnDev;
                    }
                }
                else
                {
                    P_CombineKIT.m_UpstreamDev = null;
                }
                P_CombineKIT.m_DevName = this.m_DevName;
                P_CombineKIT.m_Describe = this.m_Describe;
            }
            else
            {
                return ListOfGuid[this.m_GuidSelf] as P_IDU;
            }
            #region
            P_CombineKIT.m_IsShowError = this.m_IsShowError;
            if (m_IDU != null)
            {
                P_CombineKIT.m_IDU = ListOfGuid[m_IDU.m_GuidSelf] as VRFProject.IndoorUnit.SystemIDU;
                // The copy subscribes its own handler to the copied IDU, so change events reach
                // the copy rather than the original.
                P_CombineKIT.m_IDU.PropertyChanged += new PropertyChangedEventHandler(P_CombineKIT.IDU_PropertyChanged);
            }
            // Any count other than two takes the three-kit path, which requires m_KIT_3 to be
            // non-null. Each kit is copied through the same map, so a kit that was already reached
            // elsewhere in the graph is reused.
            if (this.KIT_List.Count == 2)
            {
                P_CombineKIT.m_KIT_1 = m_KIT_1.Copy(ref ListOfGuid) as P_KIT;
                P_CombineKIT.m_KIT_2 = m_KIT_2.Copy(ref ListOfGuid) as P_KIT;
                P_CombineKIT.KIT_List.Add(P_CombineKIT.m_KIT_1);
                P_CombineKIT.KIT_List.Add(P_CombineKIT.m_KIT_2);
            }
            else
            {
                P_CombineKIT.m_KIT_1 = m_KIT_1.Copy(ref ListOfGuid) as P_KIT;
                P_CombineKIT.m_KIT_2 = m_KIT_2.Copy(ref ListOfGuid) as P_KIT;
                P_CombineKIT.m_KIT_3 = m_KIT_3.Copy(ref ListOfGuid) as P_KIT;
                P_CombineKIT.KIT_List.Add(P_CombineKIT.m_KIT_1);
                P_CombineKIT.KIT_List.Add(P_CombineKIT.m_KIT_2);
                P_CombineKIT.KIT_List.Add(P_CombineKIT.m_KIT_3);
            }
            #endregion
            return P_CombineKIT;
        }
    }
}
