// Stand-in for the maker's KM_Factory library (no registry serves it): a window that shows an
// ExceptionInformation's id, message and inner message.
using System.Windows;
using System.Windows.Controls;

namespace KM_Factory.Exception
{
    public class ExceptionDialog : Window
    {
        public ExceptionDialog(ExceptionInformation information)
        {
            this.Title = information.Id;
            this.SizeToContent = SizeToContent.WidthAndHeight;
            this.WindowStartupLocation = WindowStartupLocation.CenterScreen;

            StackPanel panel = new StackPanel { Margin = new Thickness(12) };
            panel.Children.Add(new TextBlock { Text = information.Id });
            panel.Children.Add(new TextBlock { Text = information.Message });
            if (information.InnerException != null)
            {
                panel.Children.Add(new TextBlock { Text = information.InnerException.Message });
            }
            Button ok = new Button { Content = "OK", Width = 75, Margin = new Thickness(0, 12, 0, 0), IsDefault = true };
            ok.Click += (sender, e) => this.Close();
            panel.Children.Add(ok);
            this.Content = panel;
        }
    }
}
