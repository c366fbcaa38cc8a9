/*
 * A view model for a vertical pipe block on the canvas. It links to a Y branch, two vertical
 * pipes, a horizontal pipe and the vertical pipes on the floors above and below. Its size follows
 * its device data, and downstream queries return only the pipe itself.
 * ClearVerticalPipeUpAndDownFloor removes the floor links on both sides, so neither neighbour
 * keeps a reference back.
 */
using System;
using VRFSelectionCanvas.Enum;
using System.Windows;
using VRFSelectionCanvas.Model;
using System.Drawing;
using Point = System.Windows.Point;
using System.Windows.Media;
using System.Collections.ObjectModel;
using Color = System.Windows.Media.Color;
using Brushes = System.Windows.Media.Brushes;
using Image = System.Windows.Controls.Image;
namespace VRFSelectionCanvas
{
    [Serializable]
    public class DeviceVmVerticalPipe : DeviceVm
    {
        private DeviceVmBranchY _VerticalBranchY;
        public DeviceVmBranchY m_VerticalBranchY
        {
            get { return _VerticalBranchY; }
            set { UpdateProperty(ref _VerticalBranchY, value); }
        }

        private DeviceVmPipe _VerticalPipe1;
        public DeviceVmPipe m_VerticalPipe1
        {
            get { return _VerticalPipe1; }
            set { UpdateProperty(ref _VerticalPipe1, value); }
        }

        private DeviceVmPipe _VerticalPipe2;
        public DeviceVmPipe m_VerticalPipe2
        {
            get { return _VerticalPipe2; }
            set { UpdateProperty(ref _VerticalPipe2, value); }
        }

        private DeviceVmPipe _HorizontalPipe;
        public DeviceVmPipe m_HorizontalPipe
        {
            get { return _HorizontalPipe; }
            set { UpdateProperty(ref _HorizontalPipe, value); }
        }

        /// <summary>
        /// This is the pipe on the floor above. The pipe above is expected to point back to this
        /// one through m_FloorVerPipeDown.
        /// </summary>
        private DeviceVmVerticalPipe _FloorVerPipeUp;
        public DeviceVmVerticalPipe m_FloorVerPipeUp
        {
            get { return _FloorVerPipeUp; }
            set { UpdateProperty(ref _FloorVerPipeUp, value); }
        }

        private DeviceVmVerticalPipe _FloorVerPipeDown;
        public DeviceVmVerticalPipe m_FloorVerPipeDown
        {
            get { return _FloorVerPipeDown; }
            set { UpdateProperty(ref _FloorVerPipeDown, value); }
        }

        public DeviceVmVerticalPipe(Point point, DeviceData data)
            : base(point)
        {
            m_BlockType = BlockType.VerticalPipe;
            // The connector is built with this instance, and DisConnect passes its work to it.
            m_DeviceConnector = new DeviceConnectorModel(this);

            VerticalAlignment = VerticalAlignment.Center;
            HorizontalAlignment = HorizontalAlignment.Center;

            m_DeviceData = data;

        }
        protected override void Device_DeviceModelChanged(DeviceData OldData, DeviceData NewData)
        {
            // Length maps to height: data with m_Length 300 and m_Width 40 gives a block 300 tall
            // and 40 wide.
            ItemHeight = NewData.m_Length;
            ItemWidth = NewData.m_Width;
        }

        public override void DisConnect(PointPosition pointPosition = PointPosition.DefaultPosition)
        {
            m_DeviceConnector.DisConnect(pointPosition);
        }

        public override ObservableCollection<DeviceVm> GetDownStreamDeviceVm()
        {
            ObservableCollection<DeviceVm> returnValue = new ObservableCollection<DeviceVm>();
            // The result is just this pipe, so a downstream query does not continue into linked
            // pipes.
            returnValue.Add(this);
            return returnValue;
        }
        public void ClearVerticalPipeUpAndDownFloor()
        {
            if (m_FloorVerPipeUp != null)
            {
                // The neighbour's back link is cleared before our own reference is dropped. In the
                // reverse order, the neighbour could no longer be reached and would keep pointing
                // here.
                m_FloorVerPipeUp.m_FloorVerPipeDown = null;
                m_FloorVerPipeUp = null;
            }

            if (m_FloorVerPipeDown != null)
            {
                m_FloorVerPipeDown.m_FloorVerPipeUp = null;
                m_FloorVerPipeDown = null;
            }
        }
    }
}
