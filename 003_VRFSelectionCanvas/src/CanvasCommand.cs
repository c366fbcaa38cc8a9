/*
 * Wraps a delegate as a WPF ICommand: Execute passes the parameter straight to it, and CanExecute
 * is always true.
 */
using System;
using System.Windows.Input;

namespace VRFSelectionCanvas
{
    /// <summary>
    /// 画布视图模型的命令：执行给定的操作，总是可执行
    /// </summary>
    public class CanvasCommand : ICommand
    {
        private readonly Action<object> execute;

        public CanvasCommand(Action<object> execute)
        {
            this.execute = execute;
        }

        /// <summary>
        /// Handlers are dropped on subscribe, since CanExecute never changes and the event is never
        /// raised.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add { }
            remove { }
        }

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            execute(parameter);
        }
    }
}
