/*
 * Holds bindable position and size values for a picture, extending OpacityPictureViewModel with
 * three horizontal canvas offsets as doubles, three vertical offsets as ints, and an image width
 * and height. Each setter stores the value and then raises a change notification under the
 * property's own name, so bound views pick up every assignment. No value is computed or
 * range-checked here.
 */
namespace KM_PictureViewer.SlideShow.ViewModel
{
    class SlidePictureViewModel : OpacityPictureViewModel
    {
        #region properies

        private double canvasLeftStart = 0;
        public double CanvasLeftStart
        {
            get { return canvasLeftStart; }
            set 
            { 
                // No equality check comes first, so assigning the current value still raises a
                // notification.
                canvasLeftStart = value;
                // The string must match the property name exactly, or bindings to it will not
                // refresh.
                RaisePropertyChanged("CanvasLeftStart");
            }
        }

        private double canvasLeftCenter = 0;
        public double CanvasLeftCenter
        {
            get { return canvasLeftCenter; }
            set
            {
                canvasLeftCenter = value;
                RaisePropertyChanged("CanvasLeftCenter");
            }
        }

        /// <summary>
        /// The left offsets default to 0, 0 and 800, so the start and center positions are the same
        /// until set.
        /// </summary>
        private double canvasLeftEnd = 800;
        public double CanvasLeftEnd
        {
            get { return canvasLeftEnd; }
            set
            {
                canvasLeftEnd = value;
                RaisePropertyChanged("CanvasLeftEnd");
            }
        }

        private int imageWidth = 512;
        public int ImageWidth
        {
            get { return imageWidth; }
            set
            {
                imageWidth = value;
                RaisePropertyChanged("ImageWidth");
            }
        } 

        private int imageHeight = 512;
        public int ImageHeight
        {
            get { return imageHeight; }
            set
            {
                imageHeight = value;
                RaisePropertyChanged("ImageHeight");
            }
        }

        /// <summary>
        /// Unlike the left offsets, the top offsets are ints, and all three default to 512, the
        /// same as the default image size.
        /// </summary>
        private int canvasTopStart = 512;
        public int CanvasTopStart
        {
            get { return canvasTopStart; }
            set
            {
                canvasTopStart = value;
                RaisePropertyChanged("CanvasTopStart");
            }
        }

        private int canvasTopCenter = 512;
        public int CanvasTopCenter
        {
            get { return canvasTopCenter; }
            set
            {
                canvasTopCenter = value;
                RaisePropertyChanged("CanvasTopCenter");
            }
        }

        private int canvasTopEnd = 512;
        public int CanvasTopEnd
        {
            get { return canvasTopEnd; }
            set
            {
                canvasTopEnd = value;
                RaisePropertyChanged("CanvasTopEnd");
            }
        } 
        #endregion

        /// <summary>
        /// The constructor does nothing more, and the field initializers set every default.
        /// </summary>
        public SlidePictureViewModel()
        {}
    }
}
