/*
 * Options dialog bound to an OptionViewViewModel: OK saves and closes, Apply saves and stays open,
 * Cancel just closes, and the hiding ShowDialog reports whether any save happened.
 */
using System.Windows;
using System.Windows.Controls;

namespace KM_PictureViewer.Option
{
    /// <summary>
    /// Interaction logic for OptionView.xaml
    /// </summary>
    public partial class OptionView : Window
    {
        // optionview viewmodel
        private OptionViewViewModel optionViewViewModel = new OptionViewViewModel();
        /// <summary>
        /// Stays true once Apply has saved, so a later Cancel still reports true.
        /// </summary>
        private bool? result = false;

        public OptionView()
        {
            InitializeComponent();

            this.DataContext = this.optionViewViewModel;
        }

        private void buttonOK_Click(object sender, RoutedEventArgs e)
        {
            this.optionViewViewModel.Save();

            this.result = true;
            this.Close();
        }

        private void buttonCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void buttonApply_Click(object sender, RoutedEventArgs e)
        {
            this.optionViewViewModel.Save();

            this.result = true;
        }

        /// <summary>
        /// Hides Window.ShowDialog with new, so it only runs when called through an OptionView
        /// reference.
        /// </summary>
        public new bool? ShowDialog()
        {
            this.Topmost = true;
            base.ShowDialog();

            return this.result;
        }
    }
}
