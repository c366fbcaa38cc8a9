/*
 * Defines the data for an error pop-up and the pop-up window itself. BindingError and
 * SolutionOption are plain records, and ErrorPromptViewModel copies lists of them into observable
 * collections. ErrorPromptWindow sets that view model as its DataContext for data binding. A click
 * on a solution button raises SolutionClicked with the option held in the button's Tag and then
 * closes the window; every close, however it is triggered, raises WindowClosed afterwards. Callers
 * subscribe to the events before calling ShowDialog, which centres the window on its owner or, if
 * there is no owner, on the screen.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using VRFSelector.View.ViewCommon;
using System.Xml.Serialization;
using VRFSelector.Common;

namespace VRFSelector.View.ErrorPrompt
{
    /// <summary>
    /// 绑定错误信息的数据模型
    /// </summary>
    public class BindingError
    {
        /// <summary>
        /// 错误信息
        /// </summary>
        public string Message { get; set; }
        
        /// <summary>
        /// 错误级别
        /// </summary>
        public string Level { get; set; }
        
        /// <summary>
        /// 错误ID，用于唯一标识错误
        /// </summary>
        public string Id { get; set; }
        
        /// <summary>
        /// 错误时间戳
        /// </summary>
        public DateTime Timestamp { get; set; }
        
        /// <summary>
        /// 构造函数
        /// </summary>
        public BindingError()
        {
            // Only the timestamp is set here; Message, Level and Id stay null, unlike the
            // two-argument constructor, which fills Id and Level.
            Timestamp = DateTime.Now;
        }
        
        /// <summary>
        /// 带参数的构造函数
        /// </summary>
        /// <param name="message">错误信息</param>
        /// <param name="level">错误级别</param>
        public BindingError(string message, string level)
        {
            Message = message;
            // A null level falls back to "Error"; a null message is kept as it is.
            Level = level ?? "Error";
            // Each instance gets a fresh GUID string, so two errors with the same message and
            // level still have different Ids.
            Id = Guid.NewGuid().ToString();
            Timestamp = DateTime.Now;
        }
    }
    
    /// <summary>
    /// 解决方案选项的数据模型
    /// </summary>
    public class SolutionOption
    {
        /// <summary>
        /// 选项文本
        /// </summary>
        public string Text { get; set; }
        
        /// <summary>
        /// 选项ID，用于返回用户选择的结果
        /// </summary>
        public string Id { get; set; }
        
        /// <summary>
        /// 选项描述，用于详细说明
        /// </summary>
        public string Description { get; set; }
        
        /// <summary>
        /// 选项类型，可用于分组或分类
        /// </summary>
        public string Type { get; set; }
        
        /// <summary>
        /// 构造函数
        /// </summary>
        public SolutionOption()
        {
        }
        
        /// <summary>
        /// 带参数的构造函数
        /// </summary>
        /// <param name="text">选项文本</param>
        /// <param name="id">选项ID</param>
        public SolutionOption(string text, string id)
        {
            Text = text;
            // A null id is replaced by a new GUID string, so the option still has an Id to report
            // through SolutionClicked; Description and Type are left null.
            Id = id ?? Guid.NewGuid().ToString();
        }
    }
    
    /// <summary>
    /// 错误提示弹窗的ViewModel
    /// </summary>
    public class ErrorPromptViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Replacing a whole collection through its setter raises PropertyChanged so bindings
        /// switch to the new instance; adding or removing items is reported by the collection
        /// itself.
        /// </summary>
        private ObservableCollection<BindingError> _errorMessages;
        private ObservableCollection<SolutionOption> _solutionOptions;
        
        /// <summary>
        /// 错误信息列表
        /// </summary>
        public ObservableCollection<BindingError> ErrorMessages
        {
            get { return _errorMessages; }
            set
            {
                _errorMessages = value;
                OnPropertyChanged("ErrorMessages");
            }
        }
        
        /// <summary>
        /// 解决方案选项列表
        /// </summary>
        public ObservableCollection<SolutionOption> SolutionOptions
        {
            get { return _solutionOptions; }
            set
            {
                _solutionOptions = value;
                OnPropertyChanged("SolutionOptions");
            }
        }
        
        /// <summary>
        /// 属性变化通知
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Checks for subscribers because raising an event with none attached would throw a
            // NullReferenceException.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        
        /// <summary>
        /// 构造函数
        /// </summary>
        public ErrorPromptViewModel()
        {
            // Starts with empty collections so bindings never see null; the setters raise
            // PropertyChanged here, but nothing can have subscribed yet.
            ErrorMessages = new ObservableCollection<BindingError>();
            SolutionOptions = new ObservableCollection<SolutionOption>();
        }
        
        /// <summary>
        /// 带参数的构造函数
        /// </summary>
        /// <param name="errors">错误信息列表</param>
        /// <param name="solutions">解决方案选项列表</param>
        public ErrorPromptViewModel(List<BindingError> errors, List<SolutionOption> solutions)
        {
            // The ObservableCollection constructor copies the list's items, so later changes to
            // the caller's list are not seen by the window; a null list throws
            // ArgumentNullException.
            ErrorMessages = new ObservableCollection<BindingError>(errors);
            SolutionOptions = new ObservableCollection<SolutionOption>(solutions);
        }
    }
    
    /// <summary>
    /// 错误提示弹窗 - 用于显示绑定错误和提供解决方案选项
    /// </summary>
    public partial class ErrorPromptWindow : Window
    {
        /// <summary>
        /// 解决方案选择事件
        /// </summary>
        public event EventHandler<SolutionOption> SolutionClicked;
        
        /// <summary>
        /// 弹窗关闭事件
        /// </summary>
        public event EventHandler WindowClosed;
        
        /// <summary>
        /// 默认构造函数
        /// </summary>
        public ErrorPromptWindow()
        {
            InitializeComponent();
            // Both constructors localize the window.
            LanguageHelper.GetElement(this);
            InitTimer();
            
            // 创建默认的ViewModel
            var defaultViewModel = new ErrorPromptViewModel(
                new List<BindingError>(), 
                new List<SolutionOption>()
            );
            // An empty view model rather than a null DataContext, so bindings resolve to empty
            // lists.
            this.DataContext = defaultViewModel;
        }
        
        /// <summary>
        /// 带参数的构造函数
        /// </summary>
        /// <param name="errors">错误信息列表</param>
        /// <param name="solutions">解决方案选项列表</param>
        public ErrorPromptWindow(List<BindingError> errors, List<SolutionOption> solutions)
        {
            InitializeComponent();
            LanguageHelper.GetElement(this);
            InitTimer();
            
            // 创建ViewModel并绑定到窗体
            var viewModel = new ErrorPromptViewModel(errors, solutions);
            // The caller's lists are copied into this view model, so the errors and options to
            // show must already be in the lists when the window is constructed.
            this.DataContext = viewModel;
        }
        
        /// <summary>
        /// 初始化定时器
        /// </summary>
        private void InitTimer()
        {
        }
        
        /// <summary>
        /// 定时器事件处理
        /// </summary>
        private void AutoCloseTimer_Tick(object sender, EventArgs e)
        {
        }
        #region 新方法
        /// <summary>
        /// 处理解决方案选项的点击事件
        /// </summary>
        private void SolutionButton_Click(object sender, RoutedEventArgs e)
        {
            var button = sender as Button;
            // Each solution button's Tag must hold its SolutionOption; a click from a button with
            // any other Tag does nothing and leaves the window open.
            if (button != null && button.Tag is SolutionOption)
            {
                var selectedSolution = button.Tag as SolutionOption;
                
                // 触发解决方案选择事件
                if (SolutionClicked != null)
                {
                    // Subscribers run while the window is still open, before Close below;
                    // WindowClosed then follows from OnClosed, so a listener on both events sees
                    // the chosen option first.
                    SolutionClicked(this, selectedSolution);
                }
                
                // 关闭弹窗
                this.Close();
            }
        }
        
        /// <summary>
        /// 关闭按钮点击事件处理
        /// </summary>
        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            // Closing here raises only WindowClosed and not SolutionClicked, which lets
            // subscribers tell a dismissal from a choice.
            this.Close();
        }
        
        /// <summary>
        /// 窗口关闭时触发
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            // The base call runs first, so the Closed event fires before WindowClosed.
            base.OnClosed(e);
            
            // 触发窗口关闭事件
            if (WindowClosed != null)
            {
                WindowClosed(this, EventArgs.Empty);
            }
        }
        
        /// <summary>
        /// 显示错误提示弹窗
        /// </summary>
        /// <returns>对话框的结果</returns>
        public new Nullable<bool> ShowDialog()
        {
            // This method hides Window.ShowDialog rather than overriding it, so the centring logic
            // runs only when the call is made through an ErrorPromptWindow-typed reference; a call
            // through a Window reference goes straight to the base method.
            return ShowDialogInternal();
        }
        
        /// <summary>
        /// 内部显示弹窗方法
        /// </summary>
        private Nullable<bool> ShowDialogInternal()
        {
            // The startup location takes effect when the window is first shown, so it is set
            // before base.ShowDialog; without an owner, CenterOwner has nothing to centre on,
            // which is why CenterScreen is used instead.
            this.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            if (this.Owner == null)
            {
                this.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            }
            
            return base.ShowDialog();
        }
        #endregion
    }
}
