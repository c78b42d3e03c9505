/*
 * Holds the settings of a color animation (start and end colors, fill behavior, auto-reverse and
 * duration) plus a canvas position for bound views to use. Each setter stores the new value and
 * then calls the inherited RaisePropertyChanged with that property's name. Setters never compare
 * old and new values, so assigning an unchanged value still calls it.
 */
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace KM_PictureViewer.SlideShow.ViewModel
{
 

    public  class TransformPictureViewModel:PictureViewModelAbstract
    {
        private Color? fromValue = Color.FromRgb(0,0,0);
        private Color? toValue = Color.FromRgb(255,255,255);
        /// <summary>
        /// In WPF, Stop makes the animated property fall back to its unanimated value once the
        /// animation ends, instead of holding the final color.
        /// </summary>
        private FillBehavior fillBehavior = FillBehavior.Stop;
        /// <summary>
        /// With auto-reverse, each iteration plays forward then backward, so the 5-second duration
        /// gives a 10-second black-to-white-to-black cycle.
        /// </summary>
        private bool autoReverse = true;
        /// <summary>
        /// The TimeSpan arguments are hours, minutes and seconds, so this is 5 seconds.
        /// </summary>
        private Duration duration = new Duration(new System.TimeSpan(0,0,5));
        private double canvasTop = 64;
        private double canvasLeft = 256;

        public Color? FromValue
        {
            get { return fromValue; }
            set { fromValue = value;
            // The name string must match the property name exactly, or bindings listening for it
            // won't refresh.
            RaisePropertyChanged("FromValue");
            }
        }

        public Color? ToValue
        {
            get { return toValue; }
            set
            {
                toValue = value;
            RaisePropertyChanged("ToValue");
            }
        }

        public FillBehavior FillBehavior
        {
            get { return fillBehavior; }
            set
            {
                fillBehavior = value;
            RaisePropertyChanged("FillBehavior");
            }
        }

        public bool AutoReverse
        {
            get { return autoReverse; }
            set
            {
                autoReverse = value;
            RaisePropertyChanged("AutoReverse");
            }
        }

        public Duration Duration
        {
            get { return duration; }
            set
            {
                duration = value;
            RaisePropertyChanged("Duration");
            }
        }

        public double CanvasTop
        {
            get { return canvasTop; }
            set
            {
                canvasTop = value;
            RaisePropertyChanged("CanvasTop");
            }
        }
        
        public double CanvasLeft
        {
            get { return canvasLeft; }
            set
            {
                canvasLeft = value;
            RaisePropertyChanged("CanvasLeft");
            }
        }




    }
}
