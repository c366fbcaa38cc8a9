/*
 * Shows and edits a mode converter's height drop relative to the outdoor unit, using three radio
 * buttons (Zero, Idu, Odu) and a text box that holds an unsigned magnitude. The viewing
 * constructor takes a BaseModeCvert and offers only BtnConfirm2. The editing constructor takes a
 * piping element and its BaseVmPiping, offers only BtnConfirm, and on closing flags whether the
 * converter type changed and asks the piping view model to update the element's connections.
 * GetDropODU loads the stored signed drop into the controls, BtnConfirm_Click writes it back, and
 * h_diff_TextChanged enables confirming only for values from 0 to the 110 limit.
 */
using System;
using System.Windows;
using VRFProject.Piping.Enum;
using VRFSelector.Common;
using VRFSelector.View.PipingCompoent;
using VRFSelector.ViewModel;
using VRFSelector.ViewModel.Model.PipingModel;
using VRFModel.Enum;
using VRFProject.Piping.PipingComponent;
using VRFCommon.Units;
using VRFSelector.ViewModel.Model;
using static VRFSelector.Common.PageConst;

namespace VRFSelector.View.Dialog
{
	/// <summary>
	/// WinModeCvertEdit.xaml 的交互逻辑
	/// </summary>
	public partial class WinModeCvertEdit : BaseWindow
	{
		private VmModeCvertEdit vmModeCvertEdit;
		public BaseVmPiping currVmPiping = null;
		public PreferenceUnits Units => preferenceUnits;
		private VP_BaseDevELe currVP_ModeCvert;
		/// <summary>
		/// Captured only by the editing constructor, so the Closing handler can tell whether the
		/// converter type was changed while the window was open.
		/// </summary>
		private ModeCvertType Type_Origin;
		private void WinModeCvertEdit_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Also runs when the window is cancelled, because the handler is attached to Closing,
			// and the editing constructor is the only place it is attached.
			vmModeCvertEdit.m_ModeCvert.Is_Diff_ModeCvertType=!(Type_Origin == vmModeCvertEdit.m_ModeCvert.m_ModeCvertType);
				currVmPiping.UpdateConnComponent(currVP_ModeCvert.m_PipeDev);
		}

		/// <summary>
		/// Stays null unless BtnConfirm2 was used, which sets it to true before saving.
		/// </summary>
		public bool? Result = null;
		private PreferenceUnits preferenceUnits = PageConst.PreferenceUnitsModel.PreferenceInfo.Units;


		/// <summary>
		///  查看
		/// </summary>
		/// <param name="ModeCvert"></param>
		public WinModeCvertEdit(BaseModeCvert ModeCvert)
		{
			this.InitializeComponent();
			LanguageHelper.GetElement(this);
			vmModeCvertEdit = new VmModeCvertEdit(ModeCvert);
			// The DataContext is the model held by the view model, so XAML bindings write straight
			// into m_ModeCvert.
			this.DataContext = vmModeCvertEdit.m_ModeCvert;
			TbDropODUUnit.Text = Units.LengthUnitStr;
			// Needs vmModeCvertEdit to exist first because it reads the model's stored drop.
			GetDropODU();

			// In viewing mode BtnConfirm2 is the only confirm button, so closing through it also
			// sets Result.
			BtnConfirm.Visibility = Visibility.Collapsed;

			Result = null;
		}	
		/// <summary>
		/// 修改
		/// </summary>
		/// <param name="VP_ModeCvert"></param>
		/// <param name="VmPiping"></param>
		public WinModeCvertEdit(VP_BaseDevELe VP_ModeCvert,BaseVmPiping VmPiping)
		{
			this.InitializeComponent();
			LanguageHelper.GetElement(this);
			this.Closing += WinModeCvertEdit_Closing;
			currVmPiping = VmPiping;
			currVP_ModeCvert = VP_ModeCvert;
			vmModeCvertEdit = new VmModeCvertEdit(VP_ModeCvert);
			Type_Origin = vmModeCvertEdit.m_ModeCvert.m_ModeCvertType;
			this.DataContext = vmModeCvertEdit.m_ModeCvert;
			TbDropODUUnit.Text = Units.LengthUnitStr;
			GetDropODU();

			BtnConfirm2.Visibility = Visibility.Collapsed;

			Result = null;
		}

		private void BtnConfirm_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				// The sign is carried by the radio choice: a typed 5 is stored as -5 for Idu, +5
				// for Odu, and 0 for Zero.
				if (Zero.IsChecked == true)
				{
					vmModeCvertEdit.m_ModeCvert.m_IsAboveOdu = DropFromIdu.Zero;
					vmModeCvertEdit.m_ModeCvert.m_douFailToODU = new Length() { UIValue = 0 };
				}
				if (Idu.IsChecked == true)
				{
					vmModeCvertEdit.m_ModeCvert.m_IsAboveOdu = DropFromIdu.IduAbove;
					vmModeCvertEdit.m_ModeCvert.m_douFailToODU = new Length() { UIValue = -  Convert.ToDouble(TxtDropODU.Text) };
				}
				if (Odu.IsChecked == true)
				{
					vmModeCvertEdit.m_ModeCvert.m_IsAboveOdu = DropFromIdu.OduAbove;
					vmModeCvertEdit.m_ModeCvert.m_douFailToODU = new Length() { UIValue = Convert.ToDouble(TxtDropODU.Text) };
				}
				// In editing mode, closing runs WinModeCvertEdit_Closing after the new values are
				// written.
				Close();
			}
			catch (Exception)
			{
				throw;
			}
		}
		/// <summary>
		/// The checks are separate ifs, so a later matching mode overrides an earlier one. For
		/// example, an Odu mode with value 0 first ticks Zero, then ticks Odu and shows "0" in the
		/// box.
		/// </summary>
		private void GetDropODU()
		{
			if (vmModeCvertEdit.m_ModeCvert.m_douFailToODU.UIValue == 0)
			{
				Zero.IsChecked = true ;
				TxtDropODU.Text = "0";
			}
			if (vmModeCvertEdit.m_ModeCvert.m_IsAboveOdu == DropFromIdu.Zero)
			{
				Zero.IsChecked = true;
				TxtDropODU.Visibility = Visibility.Collapsed;
				ZeroValue.Visibility = Visibility.Visible;
				TxtDropODU.Text = "0";
			}
			if (vmModeCvertEdit.m_ModeCvert.m_IsAboveOdu == DropFromIdu.OduAbove)
			{
				Odu.IsChecked = true;
				TxtDropODU.Visibility = Visibility.Visible;
				ZeroValue.Visibility = Visibility.Collapsed;
				TxtDropODU.Text = vmModeCvertEdit.m_ModeCvert.m_douFailToODU.UIValue.ToString();
				TxtDropODU.Focus();
			}
			if (vmModeCvertEdit.m_ModeCvert.m_IsAboveOdu == DropFromIdu.IduAbove)
			{
				Idu.IsChecked = true;
				TxtDropODU.Visibility = Visibility.Visible;
				ZeroValue.Visibility = Visibility.Collapsed;
				// Idu drops are stored negative, so they are negated for display: a stored -5
				// shows as 5.
				TxtDropODU.Text = (-vmModeCvertEdit.m_ModeCvert.m_douFailToODU.UIValue).ToString();
				TxtDropODU.Focus();
			}
		}

		private void Odu_Click(object sender, RoutedEventArgs e)
		{
			if (Odu.IsChecked == true)
			{
				TxtDropODU.Visibility = Visibility.Visible;
				ZeroValue.Visibility = Visibility.Collapsed;
				TxtDropODU.Focus();
			}
		}

		private void Zero_Click(object sender, RoutedEventArgs e)
		{
			if (Zero.IsChecked == true)
			{
				TxtDropODU.Visibility = Visibility.Collapsed;
				ZeroValue.Visibility = Visibility.Visible;
				TxtDropODU.Text = "0";
			}
		}
		private void Idu_Click(object sender, RoutedEventArgs e)
		{
			if (Idu.IsChecked == true)
			{
				TxtDropODU.Visibility = Visibility.Visible;
				ZeroValue.Visibility = Visibility.Collapsed;
				TxtDropODU.Focus();
			}
		}

		private void h_diff_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
		{
			Length hMax = new Length() { CalcValue=110};
			var cVal = new Length();
			try
			{
				cVal.UIValue = Convert.ToDouble(TxtDropODU.Text);
				// The typed value is set as UIValue and checked through CalcValue against a limit
				// set as CalcValue 110. Negative input is rejected because the sign comes from the
				// radio choice.
				if (cVal.CalcValue < 0 || cVal.CalcValue > hMax.CalcValue)
				{
					throw new Exception();
				}
			}
			catch (Exception ex)
			{
					// The allowed range is reported as 0 to hMax.UIValue, the limit expressed in
					// display units.
					PageCommon.ShowMsg(string.Format(LanguageHelper.GetControlLanguage("W14068"),0, hMax.UIValue));//高差不在[0,max]范围内
					BtnConfirm.IsEnabled = false;
					BtnConfirm2.IsEnabled = false;
				return;
			}
			BtnConfirm.IsEnabled = true;
			BtnConfirm2.IsEnabled = true;
		}

		private void BtnConfirm2_Click(object sender, RoutedEventArgs e)
		{
			Result = true;
			BtnConfirm_Click(sender, e);
		}

		private void BtnCancel_Click(object sender, RoutedEventArgs e)
		{
			// In editing mode the Closing handler still runs, so whatever the bindings have
			// already written is kept.
			Result = null;
			this.Close();
		}
	}
}
