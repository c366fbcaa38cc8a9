/*
 * Edits an indoor unit's height drop relative to the outdoor unit, writing it into the
 * m_IDUDgnContext of the SystemIDU it was given. It uses the same Zero/Idu/Odu radio buttons and
 * unsigned text box, where Idu stores the negated value. GetDropODU fills the controls when the
 * window opens. Values are validated as the text changes and again on Enter. Errors appear in
 * TxtMsg rather than a popup, and a failed save keeps the window open.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using VRFSelector.Common;
using VRFModel.Enum;
using VRFCommon;
using VRFCommon.Units;
using VRFSelector.ViewModel.Model;
using static VRFSelector.Common.PageConst;

namespace VRFSelector.View.Dialog
{
	/// <summary>
	/// Winh_DiffEdit.xaml 的交互逻辑
	/// </summary>
	public partial class Winh_DiffEdit : BaseWindow
	{
		/// <summary>
		/// Edits go straight into this object's design context, so confirming changes the caller's
		/// unit and cancelling leaves it as it was.
		/// </summary>
		VRFProject.IndoorUnit.SystemIDU idu;

		private void WinhDiffEdit_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
		}

		public PreferenceUnits Units => preferenceUnits;
		private PreferenceUnits preferenceUnits = PageConst.PreferenceUnitsModel.PreferenceInfo.Units;

		public Winh_DiffEdit(VRFProject.IndoorUnit.SystemIDU IDU)
		{
			this.InitializeComponent();
			LanguageHelper.GetElement(this);
			idu = IDU;
			TbDropODUUnit.Text = Units.LengthUnitStr;
			this.GetDropODU();
			this.Closing += WinhDiffEdit_Closing;
		}

		/// <summary>
		/// The checks are sequential ifs, so a later matching mode overrides the Zero state set for
		/// a zero value. For example, a stored Idu drop of -3 shows Idu ticked and 3 in the box.
		/// </summary>
		private void GetDropODU()
		{
			if (idu.m_IDUDgnContext.m_douFailToODU.UIValue == 0)
			{
				Zero.IsChecked = true;
				TxtDropODU.Text = "0";
			}
			if (idu.m_IDUDgnContext.m_IsAboveOdu == DropFromIdu.Zero)
			{
				Zero.IsChecked = true;
				TxtDropODU.Visibility = Visibility.Collapsed;
				ZeroValue.Visibility = Visibility.Visible;
				TxtDropODU.Text = "0";
			}
			if (idu.m_IDUDgnContext.m_IsAboveOdu == DropFromIdu.OduAbove)
			{
				Odu.IsChecked = true;
				TxtDropODU.Visibility = Visibility.Visible;
				ZeroValue.Visibility = Visibility.Collapsed;
				TxtDropODU.Text = idu.m_IDUDgnContext.m_douFailToODU.UIValue.ToString();
				TxtDropODU.Focus();
			}
			if (idu.m_IDUDgnContext.m_IsAboveOdu == DropFromIdu.IduAbove)
			{
				Idu.IsChecked = true;
				TxtDropODU.Visibility = Visibility.Visible;
				ZeroValue.Visibility = Visibility.Collapsed;
				TxtDropODU.Text = (-idu.m_IDUDgnContext.m_douFailToODU.UIValue).ToString();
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

		private void BtnCancel_Click(object sender, RoutedEventArgs e)
		{
			Close();
		}

		/// <summary>
		/// Uses the same sign rule as loading: a typed 4 becomes -4 under Idu and 4 under Odu. A
		/// parse error is caught here and shown in TxtMsg, so the window stays open.
		/// </summary>
		private void BtnConfirm_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				if (Zero.IsChecked == true)
				{
					idu.m_IDUDgnContext.m_IsAboveOdu = DropFromIdu.Zero;
					idu.m_IDUDgnContext.m_douFailToODU = new Length() { UIValue = 0 };
				}
				if (Idu.IsChecked == true)
				{
					idu.m_IDUDgnContext.m_IsAboveOdu = DropFromIdu.IduAbove;
					idu.m_IDUDgnContext.m_douFailToODU = new Length() { UIValue = -Convert.ToDouble(TxtDropODU.Text) };
				}
				if (Odu.IsChecked == true)
				{
					idu.m_IDUDgnContext.m_IsAboveOdu = DropFromIdu.OduAbove;
					idu.m_IDUDgnContext.m_douFailToODU = new Length() { UIValue = Convert.ToDouble(TxtDropODU.Text) };
				}
				Close();
			}
			catch (Exception ex)
			{
				TxtMsg.Text = ex.Message;
			}
		}

		/// <summary>
		/// The limit is set as CalcValue 110, and the message shows it in display units. Empty or
		/// non-numeric text fails the conversion and disables BtnConfirm.
		/// </summary>
		private void h_diff_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
		{
			Length hMax = new Length() { CalcValue = 110 };
			var cVal = new Length();
			try
			{
				cVal.UIValue = Convert.ToDouble(TxtDropODU.Text);
				if (cVal.CalcValue < 0 || cVal.CalcValue > hMax.CalcValue)
				{
					throw new Exception();
				}
			}
			catch (Exception ex)
			{
				TxtMsg.Text = string.Format(LanguageHelper.GetControlLanguage("W14068"), 0, hMax.UIValue);//高差不在[0,max]范围内
				BtnConfirm.IsEnabled = false;
				return;
			}
			// Clearing the message on success removes any earlier range error.
			TxtMsg.Text = "";
			BtnConfirm.IsEnabled = true;
		}

		/// <summary>
		/// Only Enter is handled. It repeats the range check so that an out-of-range value cannot
		/// be saved from the keyboard, then reuses the button's save path.
		/// </summary>
		private void h_diff_KeyDown(object sender, KeyEventArgs e)
		{
			switch (e.Key)
			{
				case Key.Enter:
					Length hMax = new Length() { CalcValue = 110 };
					var cVal = new Length();
					try
					{
						cVal.UIValue = Convert.ToDouble(TxtDropODU.Text);
						// This compares against the literal 110, which is the same number hMax was
						// built from.
						if (cVal.CalcValue < 0 || cVal.CalcValue > 110)
						{
							throw new Exception();
						}
					}
					catch (Exception ex)
					{
						TxtMsg.Text = string.Format(LanguageHelper.GetControlLanguage("W14068"),0, hMax.UIValue);//高差不在[0,max]范围内
						BtnConfirm.IsEnabled = false;
						return;
					}
					// KeyEventArgs derives from RoutedEventArgs, so the key event can be passed to
					// the click handler as it is.
					BtnConfirm_Click(sender, e);
					break;
			}
		}

	}
}
