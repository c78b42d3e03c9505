using System;
using System.Windows.Input;

namespace KM_PictureViewer.Common
{
    /// <summary>
    /// ICommand whose actions and enabled checks are multicast delegates that can be added or
    /// removed after construction.
    /// </summary>
    public class CommandDelegate : ICommand
    {
        /// <summary>
        /// enabled state
        /// </summary>
        private bool enabled;

        /// <summary>
        /// execute delegate
        /// </summary>
        private Action<object> executeDelegate = c => { };

        /// <summary>
        /// can execute delegate
        /// </summary>
        private Func<bool> canExecute = () => false;

        /// <summary>
        /// Initializes a new instance of the CommandDelegate class.
        /// </summary>
        /// <param name="execute">the execute delegate</param>
        public CommandDelegate(Action<object> execute)
            : this(execute, null)
        {

        }

        /// <summary>
        /// Initializes a new instance of the CommandDelegate class.
        /// </summary>
        /// <param name="executeDelegate">the execute delegate</param>
        /// <param name="canExecute">the can execute delegate</param>
        public CommandDelegate(Action<object> executeDelegate, Func<bool> canExecute)
        {
            this.executeDelegate = executeDelegate;
            // A null check here means the command is always enabled.
            this.canExecute = canExecute;
        }

        /// <summary>
        /// the can execute chanded event
        /// </summary>
        public event EventHandler CanExecuteChanged = (c, e) => { };

        /// <summary>
        /// 使用可能チェックを返す
        /// </summary>
        /// <param name="parameter">parameter</param>
        /// <returns>使用可能かどうか</returns>
        public bool CanExecute(object parameter)
        {
            // Null without a check or after the last one is removed, so the command is enabled.
            // The parameterless constructor keeps the initial check, which returns false.
            if (canExecute == null)
            {
                // if default, it is enable;
                enabled = true;
            }
            else
            {
                // Enabled if any check returns true; the remaining checks are skipped once one
                // does.
                foreach (Func<bool> canExecuteDelegate in this.canExecute.GetInvocationList())
                {
                    enabled = false;
                    if (canExecuteDelegate())
                    {
                        enabled = true;
                        break;
                    }
                }
            }

            return enabled;
        }

        /// <summary>
        /// execute
        /// </summary>
        /// <param name="parameter">parameter</param>
        public void Execute(object parameter)
        {
            // Runs every added action in the order added.
            this.executeDelegate(parameter);
        }

        /// <summary>
        /// Adds a Execute Delegate
        /// </summary>
        public event Action<object> ExecuteTargets
        {
            add
            {
                this.executeDelegate += value;
            }

            remove
            {
                this.executeDelegate -= value;
            }
        }

        /// <summary>
        /// Adds a CanExecute Delegate
        /// </summary>
        public event Func<bool> CanExecuteTargets
        {
            add
            {
                this.canExecute += value;
                // Raised so bound controls query CanExecute again after the set of checks changes.
                this.CanExecuteChanged(this, EventArgs.Empty);
            }

            remove
            {
                this.canExecute -= value;
                this.CanExecuteChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Initializes a new instance of the CommandDelegate class.
        /// <remarks>create a dummy object</remarks>
        /// </summary>
        public CommandDelegate()
        {
        }
    }
}
