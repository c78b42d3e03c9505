/*
 * Code-behind whose constructor only loads the control's XAML-defined content through
 * InitializeComponent.
 */
using System.Windows.Controls;

namespace KM_PictureViewer.SlideShow.View
 
{
 
    public partial class TransformPictureView : UserControl
    {
        public TransformPictureView()
        {
            InitializeComponent();
        }
    }
}
