/*
 * Base for view models: subclasses raise PropertyChanged through RaisePropertyChanged, and
 * ExitCommand's execution raises the Request event for whatever handler a view has attached.
 */
using System;
using System.Windows.Input;
using System.ComponentModel;
using System.Windows;


namespace KM_PictureViewer.Common.ViewModel
{
	abstract public class ViewModelAbstract : DependencyObject, INotifyPropertyChanged
	{
		#region 抽象クラス変数(field)
		private CommandDelegate exitCommand;
		#endregion

		#region 抽象クラスイベント(Event)
		#region プロパティ OnPropertyChanged イベント(Event)
		/// <summary>
		/// Starts with an empty handler, so raising it needs no subscriber.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged = delegate { };
		#endregion
		#region イベント Request
		public event EventHandler Request;
		#endregion
		#endregion

		#region 抽象クラスメソッド(Method)
		#region イベントを発行する
		public void OnRequest()
		{
			// Request()イベントを発行
			if (Request != null)
				Request(this, EventArgs.Empty);
		}
		#endregion
		#endregion

		#region 抽象クラスプロパティ(Property)
		// 終了コマンドのプロパティ
		public ICommand ExitCommand
		{
			get
			{
				if (exitCommand == null)
					exitCommand = new CommandDelegate(param => this.OnRequest());
				return exitCommand;
			}
		}
		#endregion

		#region internalメソッド(internal Method)
		// プロパティ OnPropertyChanged 発行メソッド
		protected void RaisePropertyChanged(string propertyName)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		#endregion
	}
}
