/*
 * Backs the preferences window. It loads a preference view model and lets the user choose unit
 * systems, report columns, paths, language, piping diameters and cache or reset options. The view
 * model is created in InitWinPreference and bound as DataContext. BtnOk_Click saves piping
 * diameters and preferences, rebuilds the autosave path, makes this view model
 * PageConst.PreferenceUnitsModel and copies its units into the static UnitsSetting; it then
 * refreshes language, project calc settings and piping data before closing. ReloadSetting repeats
 * only the apply half, and every close, by OK or Cancel, runs the Closed handler that reloads the
 * main page.
 */
using VRFCommon;
using VRFCommon.Units;
using VRFCommon.Units.Enum;
using VRFModel;
using VRFModel.Piping;
using VRFSelector.Common;
using VRFSelector.ViewModel;
using System;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.IO;
using VRFSelector.View.Dialog;
using VRFDataBase;
using VRFProject.Project;

namespace VRFSelector.View
{
    /// <summary>
    /// WinPreference.xaml 的交互逻辑
    /// </summary>
    public partial class WinPreference : BaseWindow
    {
        /// <summary>
        /// Preference view model for this window; it is created in InitWinPreference, bound as
        /// DataContext, and stored as the global PageConst.PreferenceUnitsModel by OK or
        /// ReloadSetting.
        /// </summary>
        VmPreference vmPreference;
        /// <summary>
        /// Piping page obtained in the constructor; only BtnOk_Click uses it, to refresh piping
        /// after the diameter tables are saved and Init_Pipe has run.
        /// </summary>
        PagePiping pagepiping;
        /// <summary>
        /// Shared config instance; it decides whether the submittal panel is shown and receives the
        /// submittal folder picked in BtnSubmittalBrower_Click.
        /// </summary>
        VRFCommon.OEMConfigManager.ConfigInfo configInfo;
        public WinPreference()
        {
            InitializeComponent();
            // configInfo must be set before InitWinPreference runs, because that method reads
            // getShowSubmittal from it.
            configInfo = VRFCommon.OEMConfigManager.ConfigInfo.GetInstance();
            // InitWinPreference creates vmPreference, so it has to run before any line below that
            // uses the view model.
            InitWinPreference();
            InitHeader();

            // When preferences were applied earlier, the language index from that model replaces
            // the one the new view model loaded, so the selection matches the language in use.
            if (PageConst.PreferenceUnitsModel != null)
            {
                vmPreference.vmLogin.userInfo.Language = PageConst.PreferenceUnitsModel.vmLogin.userInfo.Language;
            }
            // The language list and the user's language are there when the window opens, so OK
            // can read CbLanguage.SelectedValue without the drop-down having been opened.
            CbLanguage.ItemsSource = LanguageHelper.languageList.Keys.ToList();
            // SelectedIndex is a position in the languageList keys, so the stored language number
            // must follow the key order; for example, 0 selects the first key.
            CbLanguage.SelectedIndex = vmPreference.vmLogin.userInfo.Language;

            // Bound only after the language index is set, so bindings start from the finished view
            // model.
            DataContext = vmPreference;
            // Runs on every close, OK and Cancel alike, so the main frame is refreshed and
            // reloaded even when nothing was saved.
            Closed += (sender1, e1) =>
            {
                PageConst.MainPage.winFrame.Refresh();
                PageConst.MainPage.MainWindow_load();
            };

            pagepiping = PagePiping.CreateInstance();
            // Shows the cache size as soon as the window opens.
            RefreshCacheSizeDisplay();
        }

        private void RefreshCacheSizeDisplay()
        {
            // Total cache size in megabytes, shown with two decimals; for example, 12.3456 is
            // shown as "12.35".
            double totalMB = VRFCommon.Helper.AppDataPathHelper.GetTotalCacheSizeMB();
            TbCacheValue.Text = totalMB.ToString("F2");
        }

        /// <summary>
        /// Initial setting window
        /// </summary>
        void InitWinPreference()
        {
            // Applies the current language texts to this window's controls before anything else is
            // filled in.
            LanguageHelper.GetElement(this);
            vmPreference = new VmPreference();
            // Filled once from the model here; later picks in BtnSubmittalBrower_Click change the
            // model values and the config.
            TxtSubmittalPath.Text = vmPreference.PreferenceInfo.Views.SubmittalPath;
            // The submittal panel is visible only when the current area is North American and the
            // config enables it; every other combination collapses it.
            if (PageConst.ProjectHelper.GetCurrArea() == VRFModel.Enum.Area.North_American)
            {
                if (configInfo.getShowSubmittal())
                {
                    SubmittalPanel.Visibility = Visibility.Visible;
                }
                else
                {
                    SubmittalPanel.Visibility = Visibility.Collapsed;
                }
            }
            else
            {
                SubmittalPanel.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// header初期化
        /// </summary>
        private void InitHeader()
        {
            // Both diameter grids get the same three headers: the diameter text with "(mm)", the
            // same text with "(Inch)", and a third text. The column indexes must match the grid
            // column order.
            ProjectPipingDiaListBox.Columns[0].Header = LanguageHelper.GetControlLanguage("W50007") + "(mm)";
            ProjectPipingDiaListBox.Columns[1].Header = LanguageHelper.GetControlLanguage("W50007") + "(Inch)";
            ProjectPipingDiaListBox.Columns[2].Header = LanguageHelper.GetControlLanguage("M20028");
            //DB
            DBPipingDiaListBox.Columns[0].Header = LanguageHelper.GetControlLanguage("W50007") + "(mm)";
            DBPipingDiaListBox.Columns[1].Header = LanguageHelper.GetControlLanguage("W50007") + "(Inch)";
            DBPipingDiaListBox.Columns[2].Header = LanguageHelper.GetControlLanguage("M20028");
        }

        /// <summary>
        /// RadioButton更改事件——Metric
        /// </summary>
        private void RdMetric_Click(object sender, RoutedEventArgs e)
        {
            // When Metric is checked, each of the eleven unit groups is moved to its metric
            // button; these are the same eleven buttons that CheckRd_Click tests as a set.
            if (RdMetric.IsChecked.Value)
            {
                RdTC.IsChecked = true;
                RdKw.IsChecked = true;

                // 単位変更
                RdKg.IsChecked = true;
                RdL.IsChecked = true;
                RdM.IsChecked = true;
                Rdmm.IsChecked = true;
                RdPa.IsChecked = true;
                Rdm3h.IsChecked = true;
                Rdw_m2.IsChecked = true;
                Rdw_m3h.IsChecked = true;
                RdM2.IsChecked = true;
            }

        }

        /// <summary>
        /// RadioButton更改事件——British
        /// </summary>
        private void RdBritish_Click(object sender, RoutedEventArgs e)
        {
            // When British is checked, each of the eleven unit groups is moved to its British
            // button, matching the British set tested in CheckRd_Click.
            if (RdBritish.IsChecked.Value)
            {
                RdTF.IsChecked = true;
                RdFt.IsChecked = true;
                RdkBthuh.IsChecked = true;

                // 単位変更
                Rdinch.IsChecked = true;
                RdLbs.IsChecked = true;
                RdInWg.IsChecked = true;
                RdGal.IsChecked = true;
                RdCFM.IsChecked = true;
                RdBtu_ft2_h.IsChecked = true;
                RdGPM.IsChecked = true;
                RdFt2.IsChecked = true;
            }

        }

        /// <summary>
        /// チェックボックスクリック──字段名称
        /// </summary>
        private void ChkCheckAll_IDU_Click(object sender, RoutedEventArgs e)
        {
            // The seven indoor-unit column boxes follow the check-all box together, so unchecking
            // it clears all seven.
            if (ChkCheckAll_IDU.IsChecked.Value)
            {
                ChkIDUName.IsChecked = true;
                ChkIDUModel.IsChecked = true;
                ChkRatedCoolCap.IsChecked = true;
                ChkActualCoolCap.IsChecked = true;
                ChkSenCoolCap.IsChecked = true;
                ChkRatedHeatCap.IsChecked = true;
                ChkAcutalHeatCap.IsChecked = true;
            }
            else
            {
                ChkIDUName.IsChecked = false;
                ChkIDUModel.IsChecked = false;
                ChkRatedCoolCap.IsChecked = false;
                ChkActualCoolCap.IsChecked = false;
                ChkSenCoolCap.IsChecked = false;
                ChkRatedHeatCap.IsChecked = false;
                ChkAcutalHeatCap.IsChecked = false;
            }
        }

        /// <summary>
        /// チェックボックスクリック——配管数量
        /// </summary>
        private void ChkCheckAll_Pipe_Click(object sender, RoutedEventArgs e)
        {
            // The four piping column boxes (name, diameter, length, elbows) follow the check-all
            // box in the same way.
            if (ChkCheckAll_Pipe.IsChecked.Value)
            {
                ChkPipeName.IsChecked = true;
                ChkPipeDiameter.IsChecked = true;
                ChkPipeLength.IsChecked = true;
                ChkElbows.IsChecked = true;
            }
            else
            {
                ChkPipeName.IsChecked = false;
                ChkPipeDiameter.IsChecked = false;
                ChkPipeLength.IsChecked = false;
                ChkElbows.IsChecked = false;
            }

        }

        /// <summary>
        /// 保存パスーー参照
        /// </summary>
        private void BtnPBrowser_Click(object sender, RoutedEventArgs e)
        {
            // Cancelling the folder dialog leaves the save path unchanged.
            System.Windows.Forms.FolderBrowserDialog dialog = new System.Windows.Forms.FolderBrowserDialog();
            if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                vmPreference.SavePath = dialog.SelectedPath;
            }
        }

        /// <summary>
        /// CAD実行ファイルの選択——ーー参照
        /// </summary>
        private void BtnCADBrower_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.OpenFileDialog dialog = new System.Windows.Forms.OpenFileDialog();
            // Only .exe files are offered; the chosen full path goes straight into the view
            // model's Views settings.
            dialog.Filter = "(*.exe）|*.exe";

            if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                vmPreference.PreferenceInfo.Views.CADPath = dialog.FileName;
            }
        }

        /// <summary>
        /// deviceがOK時、押下するOKButton、パラメータを保存する
        /// </summary>
        private void BtnOk_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                #region pipedi
                // Piping diameters are saved first, to the project and then to the database,
                // before preferences and units are applied below.
                vmPreference.SavePipingDiaToProj(vmPreference.PipingDiaList);
                vmPreference.SavePipingDiaToDB();
                #endregion
                //言語ファイル、ユーザ情報
                vmPreference.SavePreference(CbLanguage.SelectedValue.ToString());

                // The current project may be null; the ?. below and the later null check let the
                // non-project steps still run.
                Project project = PageConst.ProjectHelper.GetCurrProject();
                // The autosave name is built from the project name and a 14-digit year-to-second
                // stamp, as Autosave-[Name]-[stamp].vrfx; with no project, the name part is empty,
                // giving Autosave-[]-[stamp].vrfx.
                var savingFilename = string.Format("Autosave-[{0}]-[{1}].vrfx", project?.m_ProjectContext.m_ProjectInfo.m_ProjectName, DateTime.Now.ToString("yyyyMMddHHmmss"));
                // The file is placed in the configured save folder, and InitSavingTimer is called
                // only after SavingPath holds the new value.
                PageConst.SavingPath = Path.Combine(vmPreference.PreferenceInfo.Views.SavePath, savingFilename);
                PageConst.MainPage.InitSavingTimer();

                //単位各基準
                PageConst.PreferenceUnitsModel = vmPreference;

                #region UOM
                // From here on, this window's view model is the global preference model, and each
                // unit is copied from it into the static UnitsSetting.
                UnitsSetting.CalcType = PageConst.PreferenceUnitsModel.PreferenceInfo.Units.CalcType;
                UnitsSetting.TemperatureUnit = PageConst.PreferenceUnitsModel.PreferenceInfo.Units.TemperatureUnit;
                UnitsSetting.PowerUnit = PageConst.PreferenceUnitsModel.PreferenceInfo.Units.PowerUnit;
                // Capacity takes the power unit, because there is no separate capacity choice
                // here.
                UnitsSetting.CapacityUnit = PageConst.PreferenceUnitsModel.PreferenceInfo.Units.PowerUnit; //一样的
                UnitsSetting.PipeDimensionUnit = PageConst.PreferenceUnitsModel.PreferenceInfo.Units.PipeDimensionUnit;
                UnitsSetting.VolumeUnit = PageConst.PreferenceUnitsModel.PreferenceInfo.Units.VolumeUnit;
                UnitsSetting.WindVolUnit = PageConst.PreferenceUnitsModel.PreferenceInfo.Units.WindVolUnit;
                UnitsSetting.WaterFlowUnit = PageConst.PreferenceUnitsModel.PreferenceInfo.Units.WaterFlowUnit;
                UnitsSetting.WeightUnit = PageConst.PreferenceUnitsModel.PreferenceInfo.Units.WeightUnit;
                UnitsSetting.LengthUnit = PageConst.PreferenceUnitsModel.PreferenceInfo.Units.LengthUnit;
                UnitsSetting.PressureUnit = PageConst.PreferenceUnitsModel.PreferenceInfo.Units.PressureUnit;
                UnitsSetting.HeatLoadUnit = PageConst.PreferenceUnitsModel.PreferenceInfo.Units.HeatLoadUnit;
                UnitsSetting.AreaUnit = PageConst.PreferenceUnitsModel.PreferenceInfo.Units.AreaUnit;
                UnitsSetting.WringDiaUnit = PageConst.PreferenceUnitsModel.PreferenceInfo.Units.WringDiaUnit;

                // Overrides the value copied just above: the wiring diameter unit follows the
                // calculation type, mm2 for Metric and in2 for anything else.
                UnitsSetting.WringDiaUnit = UnitsSetting.CalcType == CalcType.Metric ? WringDiaUnit.mm2 : WringDiaUnit.in2;
                #endregion


                //多言語切り替え
                LanguageHelper.GetLanguageDic(CbLanguage.SelectedValue.ToString(), false);
                PageConst.MainPage.BtuSize();
                //キャンセル認可ＷＥＢＡＰＩ通信
                if (vmPreference.CancelAuthorize)
                {
                    //ユーザの認可解除
                    vmPreference.vmLogin.ClearLoginMessage();
                }
                // Project steps run only when a project is open: its calc setting is replaced by
                // the one from the preferences, and the indoor design condition view model is
                // updated.
                if (project != null)
                {
                    project.m_ProjectContext.m_CalcSetting = vmPreference.PreferenceInfo.m_CalcSetting;

                    VmIdrDgnCnd vm = VmIdrDgnCnd.GetInstance();
                    vm.Update();
                }

                // Refrigerant piping data are reloaded after the units and calc settings change.
                // The piping page is then refreshed and the window closed, which fires the Closed
                // handler.
                var dbHlp = DBPipingRefrigerantHelper.GetInstance();
                dbHlp.Init_Pipe();
                pagepiping.RefreshPipingCommHandler();
                Close();

            }
            catch(Exception exp)
            {
                // Any failure reaches the caller before Close is called, so the window stays open.
                throw exp;
            }
        }

        /// <summary>
        /// deviceがCancelする時、押下するCancelButton、パラメータを保存しない
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnCancel_Click(object sender, RoutedEventArgs e)
        {
            // Nothing is saved here, but the Closed handler still reloads the main page.
            Close();
        }

        /// <summary>
        /// Language追加ボタン
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ImgAdd_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Opens the language setting dialog modally; a newly added language shows up the next
            // time the drop-down opens, because Combox_DropDownOpen reloads the list.
            WinLanguageSetting clanguageSettingDialog = new WinLanguageSetting();
            if (clanguageSettingDialog != null)
            {
                PageCommon.ShowDialog(clanguageSettingDialog);
            }
        }

        /// <summary>
        /// Languageコンボボックス開く
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Combox_DropDownOpen(object sender, EventArgs e)
        {
            // The item list is rebuilt each time the drop-down opens, so languages added or
            // deleted since then are shown.
            this.CbLanguage.ItemsSource = LanguageHelper.languageList.Keys.ToList();
        }

        /// <summary>
        /// Language削除（ごみ箱）クリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Delete_Language(object sender, MouseButtonEventArgs e)
        {
            // Only an explicit yes continues; both false and null return.
            var blRes = PageCommon.ShowDialog(LanguageHelper.GetControlLanguage("L0016"));
            if (blRes == false || null == blRes)
                return;

            string selectValue = CbLanguage.SelectedValue.ToString();

            // The two built-in languages cannot be deleted; the user gets a message instead.
            if (selectValue.Equals("中文") || selectValue.Equals("English"))
            {
                PageCommon.ShowMsg(LanguageHelper.GetControlLanguage("L0017"));
            }
            else
            {
                LanguageHelper.deleteLanguage(selectValue);
                // If the deleted language is the one in use, the index falls back to 0 and the
                // English dictionary is loaded; otherwise the selection returns to the stored
                // language index.
                if (PageConst.PreferenceUnitsModel.vmLogin.userInfo.Language == LanguageHelper.languageList.Keys.ToList().IndexOf(selectValue))
                {
                    PageConst.PreferenceUnitsModel.vmLogin.userInfo.Language = 0;
                    CbLanguage.SelectedIndex = 0;
                    LanguageHelper.GetLanguageDic("English", false);
                }
                else
                {
                    CbLanguage.SelectedIndex = PageConst.PreferenceUnitsModel.vmLogin.userInfo.Language;
                }

                // The language list is cleared and reloaded through getXMLLanguageList, so the
                // combo box no longer shows the deleted entry.
                LanguageHelper.languageList.Clear();
                LanguageHelper.getXMLLanguageList();
                var list = LanguageHelper.languageList.Keys.ToList();
                this.CbLanguage.ItemsSource = list;

                PageCommon.ShowMsg(LanguageHelper.GetControlLanguage("L0019"));
            }
        }

        private void BtnSubmittalBrower_Click(object sender, RoutedEventArgs e)
        {
            // The chosen folder is written to three places: this view model, the global preference
            // model and the config entry "SubmittalPath".
            System.Windows.Forms.FolderBrowserDialog dialog = new System.Windows.Forms.FolderBrowserDialog();
            if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                vmPreference.PreferenceInfo.Views.SubmittalPath = dialog.SelectedPath;
                PageConst.PreferenceUnitsModel.PreferenceInfo.Views.SubmittalPath = dialog.SelectedPath;
                configInfo.SetPath("SubmittalPath", dialog.SelectedPath);
                string msgCode = "";
                // Submittal data are cleared before the resources are checked in the new folder;
                // on failure, the returned message code is looked up and shown.
                VmSubmittal.SubmittalClear();
                if (!VmSubmittal.CheckResource(out msgCode))
                {
                    MessageBox.Show(LanguageHelper.GetControlLanguage(msgCode));
                }
            }
        }

        /// <summary>
        /// Keeps the Metric/British master choice in step with the unit buttons. All eleven metric
        /// buttons checked selects Metric, all eleven British buttons selects British, and a mix
        /// leaves the master as it is. For example, with Metric set, switching only length to RdFt
        /// fails both tests, so Metric stays checked.
        /// </summary>
        private void CheckRd_Click(object sender, RoutedEventArgs e)
        {
            if (Rdw_m3h.IsChecked == true && Rdm3h.IsChecked == true &&
                RdPa.IsChecked == true && Rdmm.IsChecked == true &&
                RdM.IsChecked == true && RdTC.IsChecked == true &&
                RdKw.IsChecked == true && RdKg.IsChecked == true &&
                RdL.IsChecked == true && Rdw_m2.IsChecked == true &&
                RdM2.IsChecked == true)
            {
                if (RdMetric.IsChecked == true)
                    return;
                else
                {
                    // Both masters are set explicitly, so the two are never shown as checked
                    // together.
                    RdBritish.IsChecked = false;
                    RdMetric.IsChecked = true;
                }
            }
            else if (RdGPM.IsChecked == true && RdCFM.IsChecked == true &&
                RdInWg.IsChecked == true && Rdinch.IsChecked == true &&
                RdFt.IsChecked == true && RdTF.IsChecked == true &&
                RdkBthuh.IsChecked == true && RdLbs.IsChecked == true &&
                RdGal.IsChecked == true && RdBtu_ft2_h.IsChecked == true &&
                RdFt2.IsChecked == true)
            {
                if (RdBritish.IsChecked == true)
                    return;
                else
                {
                    RdMetric.IsChecked = false;
                    RdBritish.IsChecked = true;
                }
            }
        }


        /// <summary>
        /// Settingに反映
        /// </summary>
        public void ReloadSetting()
        {
			// Applies the stored preferences like BtnOk_Click, but without saving piping diameters
			// or preferences, switching the language or refreshing the piping page; it still
			// closes the window.
			try
			{
				Project project = PageConst.ProjectHelper.GetCurrProject();
				// Same autosave naming as on OK: a missing project leaves the name part empty.
				var savingFilename = string.Format("Autosave-[{0}]-[{1}].vrfx", project?.m_ProjectContext.m_ProjectInfo.m_ProjectName, DateTime.Now.ToString("yyyyMMddHHmmss"));
				PageConst.SavingPath = Path.Combine(vmPreference.PreferenceInfo.Views.SavePath, savingFilename);
				PageConst.MainPage.InitSavingTimer();

				//単位各基準
				PageConst.PreferenceUnitsModel = vmPreference;

				#region UOM
				UnitsSetting.CalcType = PageConst.PreferenceUnitsModel.PreferenceInfo.Units.CalcType;
				UnitsSetting.TemperatureUnit = PageConst.PreferenceUnitsModel.PreferenceInfo.Units.TemperatureUnit;
				UnitsSetting.PowerUnit = PageConst.PreferenceUnitsModel.PreferenceInfo.Units.PowerUnit;
				UnitsSetting.CapacityUnit = PageConst.PreferenceUnitsModel.PreferenceInfo.Units.PowerUnit; //一样的
				UnitsSetting.PipeDimensionUnit = PageConst.PreferenceUnitsModel.PreferenceInfo.Units.PipeDimensionUnit;
				UnitsSetting.VolumeUnit = PageConst.PreferenceUnitsModel.PreferenceInfo.Units.VolumeUnit;
				UnitsSetting.WindVolUnit = PageConst.PreferenceUnitsModel.PreferenceInfo.Units.WindVolUnit;
				UnitsSetting.WaterFlowUnit = PageConst.PreferenceUnitsModel.PreferenceInfo.Units.WaterFlowUnit;
				UnitsSetting.WeightUnit = PageConst.PreferenceUnitsModel.PreferenceInfo.Units.WeightUnit;
				UnitsSetting.LengthUnit = PageConst.PreferenceUnitsModel.PreferenceInfo.Units.LengthUnit;
				UnitsSetting.PressureUnit = PageConst.PreferenceUnitsModel.PreferenceInfo.Units.PressureUnit;
				UnitsSetting.HeatLoadUnit = PageConst.PreferenceUnitsModel.PreferenceInfo.Units.HeatLoadUnit;
				UnitsSetting.AreaUnit = PageConst.PreferenceUnitsModel.PreferenceInfo.Units.AreaUnit;
				UnitsSetting.WringDiaUnit = PageConst.PreferenceUnitsModel.PreferenceInfo.Units.WringDiaUnit;

				// The wiring diameter unit again follows the calculation type and overrides the
				// value copied just above.
				UnitsSetting.WringDiaUnit = UnitsSetting.CalcType == CalcType.Metric ? WringDiaUnit.mm2 : WringDiaUnit.in2;
				#endregion


				PageConst.MainPage.BtuSize();
				//キャンセル認可ＷＥＢＡＰＩ通信
				if (vmPreference.CancelAuthorize)
				{
					//ユーザの認可解除
					vmPreference.vmLogin.ClearLoginMessage();
				}
				if (project != null)
				{
					project.m_ProjectContext.m_CalcSetting = vmPreference.PreferenceInfo.m_CalcSetting;

					VmIdrDgnCnd vm = VmIdrDgnCnd.GetInstance();
					vm.Update();
				}

				var dbHlp = DBPipingRefrigerantHelper.GetInstance();
				dbHlp.Init_Pipe();
				// Closing here also runs the Closed handler, which reloads the main page.
				Close();

			}
			catch (Exception exp)
			{
				// A failure propagates before Close is reached, so the window stays open.
				throw exp;
			}
		}

        /// <summary>
        /// 价格设定
        /// </summary>
        private void BtnPrice_Click(object sender, RoutedEventArgs e)
        {
            // The price dialog gets this same view model instance, so its edits are made on the
            // object that OK later applies.
            WinPriceSetting priceDlg = new WinPriceSetting(vmPreference);
            priceDlg.ShowDialog();
        }

        #region pipedia

        private void ProjectPipingDiaListBox_Click(object sender, RoutedEventArgs e)
        {
            CheckBox chbox = sender as CheckBox;
            if (chbox == null) return;

            // The row comes from the check box's DataContext, and its position in the grid decides
            // which neighbours are updated.
            PipingDiaState pipingDiaState = (PipingDiaState)chbox.DataContext;
            int index = ProjectPipingDiaListBox.Items.IndexOf(pipingDiaState);

            // A changed row passes its availability to its neighbours: the first row to index 1
            // only, the last row to the row before it only, and any other row to both sides. With
            // five rows, clicking index 2 updates rows 1 and 3, and clicking index 4 updates row
            // 3. The true flag selects the project list.
            if (index == 0)
            {
                vmPreference.SetpPipingDiaInEnable(index + 1, pipingDiaState.m_IsAvailable, true);
            }
            else if (index == ProjectPipingDiaListBox.Items.Count - 1)
            {
                vmPreference.SetpPipingDiaInEnable(index - 1, pipingDiaState.m_IsAvailable, true);
            }
            else
            {
                vmPreference.SetpPipingDiaInEnable(index + 1, pipingDiaState.m_IsAvailable, true);
                vmPreference.SetpPipingDiaInEnable(index - 1, pipingDiaState.m_IsAvailable, true);
            }
        }

        private void DBPipingDiaListBox_Click(object sender, RoutedEventArgs e)
        {
            CheckBox chbox = sender as CheckBox;
            if (chbox == null) return;

            PipingDiaState pipingDiaState = (PipingDiaState)chbox.DataContext;
            int index = DBPipingDiaListBox.Items.IndexOf(pipingDiaState);

            // Same neighbour rule as the project grid, with false selecting the database list.
            if (index == 0)
            {
                vmPreference.SetpPipingDiaInEnable(index + 1, pipingDiaState.m_IsAvailable, false);
            }
            else if (index == DBPipingDiaListBox.Items.Count - 1)
            {
                vmPreference.SetpPipingDiaInEnable(index - 1, pipingDiaState.m_IsAvailable, false);
            }
            else
            {
                vmPreference.SetpPipingDiaInEnable(index + 1, pipingDiaState.m_IsAvailable, false);
                vmPreference.SetpPipingDiaInEnable(index - 1, pipingDiaState.m_IsAvailable, false);
            }
        }

        private void DiaSave_Click(object sender, RoutedEventArgs e)
        {
            // Writes the project's diameter list to the database immediately, without waiting for
            // OK.
            vmPreference.UpdateProjectPipingDiaToDatabase();
        }

        #endregion

        private void BtnLocalSettingReset_Click(object sender, RoutedEventArgs e)
        {
            // The three options are read back from Selections in the same order: config, data,
            // language.
            var dlg = new WinDataResetConfirm(
                LanguageHelper.GetControlLanguageAppendString(new[] { "W10028", "W10024" }),
                LanguageHelper.GetControlLanguage("W10031"),
                new[]
                {
                    LanguageHelper.GetControlLanguage("W10032"),
                    LanguageHelper.GetControlLanguage("W10033"),
                    LanguageHelper.GetControlLanguage("W10034")
                },
                null);
            dlg.Owner = Window.GetWindow(this);

            if (dlg.ShowDialog() != true)
                return;

            var delConfig = dlg.Selections[0];
            var delData = dlg.Selections[1];
            var delLanguage = dlg.Selections[2];

            // Confirming with nothing ticked only shows a notice and does nothing else.
            if (!delConfig && !delData && !delLanguage)
            {
                MessageBox.Show(LanguageHelper.GetControlLanguage("W10035"), LanguageHelper.GetControlLanguage("W10036"), MessageBoxButton.OK, MessageBoxImage.Information);
                return;
            }

            // Other running processes named "VRF Selector" are counted, not counting this one, and
            // the count fills the warning text; for example, two other instances give 2. Anything
            // but Yes stops the reset.
            var currentPid = Process.GetCurrentProcess().Id;
            var runningInstances = Process.GetProcessesByName("VRF Selector").Where(p => p.Id != currentPid).ToList();
            if (runningInstances.Count > 0)
            {
                string msg = string.Format(
                    LanguageHelper.GetControlLanguage("W10048"),
                    runningInstances.Count);
                    
                var forceResult = MessageBox.Show(msg,
                    LanguageHelper.GetControlLanguage("W10036"),
                    MessageBoxButton.YesNo, MessageBoxImage.Warning);
                    
                if (forceResult != MessageBoxResult.Yes)
                    return;
            }

            // No data are deleted here: the three flags are stored in MainWindow.PendingResetTask,
            // then this window and the main window are closed.
            MainWindow.PendingResetTask = new[] { delConfig, delData, delLanguage };
            Close();
            MainWindow.GetInstance().Close();
        }

        private void BtnLocalDataCacheClear_Click(object sender, RoutedEventArgs e)
        {
            // Seven folder sizes are measured before the dialog opens; the Backup folder sits
            // under the base folder. Each size is shown with two decimals, so 3.456 becomes 3.46
            // MB.
            double backupMB = VRFCommon.Helper.AppDataPathHelper.GetFolderSizeMB(
                System.IO.Path.Combine(VRFCommon.Helper.AppDataPathHelper.GetBaseFolder(), "Backup"));
            double logsMB = VRFCommon.Helper.AppDataPathHelper.GetFolderSizeMB(
                VRFCommon.Helper.AppDataPathHelper.GetLogsFolder());
            double docCacheMB = VRFCommon.Helper.AppDataPathHelper.GetFolderSizeMB(
                VRFCommon.Helper.AppDataPathHelper.GetDocumentCacheFolder());
            double projCacheMB = VRFCommon.Helper.AppDataPathHelper.GetFolderSizeMB(
                VRFCommon.Helper.AppDataPathHelper.GetProjectCacheFolder());
            double configMB = VRFCommon.Helper.AppDataPathHelper.GetFolderSizeMB(
                VRFCommon.Helper.AppDataPathHelper.GetConfigFolder());
            double dataMB = VRFCommon.Helper.AppDataPathHelper.GetFolderSizeMB(
                VRFCommon.Helper.AppDataPathHelper.GetDataFolder());
            double langMB = VRFCommon.Helper.AppDataPathHelper.GetFolderSizeMB(
                VRFCommon.Helper.AppDataPathHelper.GetLanguageContentFolder());

            // Only Selections 0 to 3 are read, matching the four cache entries; the config, data
            // and language sizes are passed as a separate second array.
            var dlg = new WinDataResetConfirm(
                LanguageHelper.GetControlLanguageAppendString(new[] { "W10029", "W10027" }),
                LanguageHelper.GetControlLanguage("W10037"),
                new[]
                {
                    $"{LanguageHelper.GetControlLanguage("W10038")} — {backupMB:F2} MB",
                    $"{LanguageHelper.GetControlLanguage("W10039")} — {logsMB:F2} MB",
                    $"{LanguageHelper.GetControlLanguage("W10040")} — {docCacheMB:F2} MB",
                    $"{LanguageHelper.GetControlLanguage("W10041")} — {projCacheMB:F2} MB"
                },
                new[]
                {
                    $"{LanguageHelper.GetControlLanguage("W10032")} — {configMB:F2} MB",
                    $"{LanguageHelper.GetControlLanguage("W10033")} — {dataMB:F2} MB",
                    $"{LanguageHelper.GetControlLanguage("W10034")} — {langMB:F2} MB"
                });
            dlg.Owner = Window.GetWindow(this);

            if (dlg.ShowDialog() == true)
            {
                bool delBackup = dlg.Selections[0];
                bool delLogs = dlg.Selections[1];
                bool delDocCache = dlg.Selections[2];
                bool delProjCache = dlg.Selections[3];

                // Confirming with no cache entry ticked only shows a notice.
                if (!delBackup && !delLogs && !delDocCache && !delProjCache)
                {
                    MessageBox.Show(LanguageHelper.GetControlLanguage("W10035"), LanguageHelper.GetControlLanguage("W10036"), MessageBoxButton.OK, MessageBoxImage.Information);
                    return;
                }

                // ClearLocalDataCache deletes the chosen folders, and its result picks either the
                // success message or a warning.
                bool success = VRFCommon.Helper.AppDataPathHelper.ClearLocalDataCache(delBackup, delLogs, delDocCache, delProjCache);
                if (success)
                {
                    PageCommon.ShowMsg(LanguageHelper.GetControlLanguage("W10042"));
                }
                else
                {
                    MessageBox.Show(LanguageHelper.GetControlLanguage("W10043"), LanguageHelper.GetControlLanguage("W10036"), MessageBoxButton.OK, MessageBoxImage.Warning);
                }
            }
            // Runs after the dialog whether it was confirmed or cancelled, but not after the
            // nothing-selected return above.
            RefreshCacheSizeDisplay();
        }
    }
}
