/*
 * Holds the image, text, tooltip and image size of an image button and raises change notification
 * for each, so a bound button redraws when they are set.
 */
namespace Disassembler.AppComponent.ViewModels.UserControlViewModels
{
    using ApplicationBase;
    using FrameworkExtensions.MVVMCore;

    public class ImageButtonViewModel : ViewModelBase
    {
        private System.Windows.Media.DrawingImage _buttonImage;

        /// <summary>
        /// Compared with Equals, so only a different image instance or value raises notification.
        /// </summary>
        public System.Windows.Media.DrawingImage ButtonImage
        {
            get { return _buttonImage; }
            set
            {
                if (!Equals(_buttonImage, value))
                {
                    _buttonImage = value;
                    OnPropertyChanged(() => ButtonImage);
                }
            }
        }

        private string _buttonText;

        /// <summary>
        /// Gets or sets the button text.
        /// </summary>
        public string ButtonText
        {
            get { return _buttonText; }
            set
            {
                if (_buttonText != value)
                {
                    _buttonText = value;
                    OnPropertyChanged(() => ButtonText);
                }
            }
        }
        private string _buttonTooltip;

        /// <summary>
        /// Gets or sets the button tooltip.
        /// </summary>
        public string ButtonTooltip
        {
            get { return _buttonTooltip; }
            set
            {
                // Unlike the other properties, the tooltip raises notification on every
                // assignment, even when the value is unchanged.
                _buttonTooltip = value;
                OnPropertyChanged(() => ButtonTooltip);
            }
        }
                
        private int _imageDimension;

        /// <summary>
        /// Size in which the image is drawn; MainViewModel uses 24 for both Parse button states.
        /// </summary>
        public int ImageDimension
        {
            get { return _imageDimension; }
            set
            {
                if (_imageDimension != value)
                {
                    _imageDimension = value;
                    OnPropertyChanged(() => ImageDimension);
                }
            }
        }
    }
}
