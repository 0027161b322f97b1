/*
 * Converts one integer between decimal, binary and hexadecimal text as the user types, and copies
 * any of the three boxes to the clipboard. Each TextBox is bound with
 * UpdateSourceTrigger=PropertyChanged, so every keystroke reaches a view-model setter, which
 * parses the text and writes the other two properties. A shared _typing flag stops those writes
 * from starting conversions of their own. The copy buttons run view-model commands that send a
 * NotificationMessage under the "CopyToClipBoard" token. The window registered for that token in
 * its constructor, and it selects and copies the named TextBox.
 */
using System;
using System.Globalization;
using System.Windows.Controls;
using FrameworkExtensions.MVVMCore.Command;
using FrameworkExtensions.MVVMCore.Messaging;
using FrameworkExtensions.MVVMCore;

namespace ApplicationBase.Tools {
    /// <summary>
    /// Interaction logic for NumberConverter.xaml
    /// 
    /// General use Number Conversion Tool that converts numbers 
    /// between decimal, binary and hexadecimal in real time.
    /// 
    /// This utility requires the FrameworkExtensions and CustomControls libraries.
    /// 
    /// </summary>
    public partial class NumberConverter {
        public NumberConverter() {
            this.InitializeComponent();
            // The token must match the one the commands send. The view then does the copy because
            // only it holds the TextBox controls.
            Messenger.Default.Register<NotificationMessage>(this, "CopyToClipBoard", this.onCopyToClipBoardMessage);
        }
        /// <summary>
        /// The notification strings must match those sent by the three commands exactly. Any other
        /// string is ignored.
        /// </summary>
        private void onCopyToClipBoardMessage(NotificationMessage obj) {
            switch(obj.Notification) {
                case "decimal":
                    this.txtDecimal.SelectAll();
                    this.txtDecimal.Copy();
                    break;
                case "binary":
                    this.txtBinary.SelectAll();
                    this.txtBinary.Copy();
                    break;
                case "hexadecimal":
                    this.txtHexaDecimal.SelectAll();
                    this.txtHexaDecimal.Copy();
                    break;
            }
        }
    }
    /// <summary>
    /// Number converter between decimal, binary and hexadecimal in real time.
    /// </summary>
    public class NumberConverterViewModel : ViewModelBase {

        #region Private Fields

        private string _statusMessage;
        private string _decimalValue;
        private string _binaryValue;
        private string _hexDecimalValue;
        private RelayCommand _copyDecimalCommand;
        private RelayCommand _copyBinaryCommand;
        private RelayCommand _copyHexadecimalCommand;
        /// <summary>
        /// True only while a conversion is running. A setter that sees it stores and announces its
        /// value but skips converting, which prevents endless back-and-forth updates.
        /// </summary>
        private bool _typing;

        #endregion Private Fields

        #region Properties

        public string StatusMessage {
            get {
                return this._statusMessage;
            }
            private set {
                if(this._statusMessage != value) {
                    this._statusMessage = value;
                    this.OnPropertyChanged("StatusMessage");
                }
            }
        }
        /// <summary>
        /// Gets or sets the decimal value.
        /// </summary>
        /// <value>The decimal value.</value>
        public string DecimalValue {
            get {
                return this._decimalValue;
            }
            set {
                if(this._decimalValue != value) {
                    this._decimalValue = value;
                    this.OnPropertyChanged("DecimalValue");
                    // Example: typing "10" in decimal runs convertFromDecimal, which sets
                    // HexDecimalValue "A" and BinaryValue "1010". Those setters return here
                    // because _typing is true. The change notification is still raised first, so
                    // the other boxes refresh.
                    if(this._typing) {
                        return;
                    }
                    this._typing = true;
                    this.convertFromDecimal(value);
                    this._typing = false;
                }
            }
        }
        /// <summary>
        /// Gets or sets the binary value.
        /// </summary>
        /// <value>The binary value.</value>
        public string BinaryValue {
            get {
                return this._binaryValue;
            }
            set {
                if(this._binaryValue != value) {
                    this._binaryValue = value;
                    this.OnPropertyChanged("BinaryValue");
                    if(this._typing) {
                        return;
                    }
                    this._typing = true;
                    this.convertFromBinary(value);
                    this._typing = false;
                }
            }
        }
        /// <summary>
        /// Gets or sets the hexadecimal value.
        /// </summary>
        /// <value>The hexadecimal value.</value>
        public string HexDecimalValue {
            get {
                return this._hexDecimalValue;
            }
            set {
                if(this._hexDecimalValue != value) {
                    this._hexDecimalValue = value;
                    this.OnPropertyChanged("HexDecimalValue");
                    if(this._typing) {
                        return;
                    }
                    this._typing = true;
                    this.convertFromHexDecimal(value);
                    this._typing = false;
                }
            }
        }

        /// <summary>
        /// Created once and then cached; the action only sends a message, and the window does the
        /// actual copy.
        /// </summary>
        public RelayCommand CopyDecimalCommand {
            get {
                return this._copyDecimalCommand ?? (this._copyDecimalCommand = new RelayCommand(()=> {
                    Messenger.Default.Send(new NotificationMessage("decimal"), "CopyToClipBoard");
                }));
            }
        }

        public RelayCommand CopyBinaryCommand {
            get {
                return this._copyBinaryCommand ?? (this._copyBinaryCommand = new RelayCommand(()=> {
                    Messenger.Default.Send(new NotificationMessage("binary"), "CopyToClipBoard");
                }));
            }
        }

        public RelayCommand CopyHexadecimalCommand {
            get {
                return this._copyHexadecimalCommand ?? (this._copyHexadecimalCommand = new RelayCommand(()=> {
                    Messenger.Default.Send(new NotificationMessage("hexadecimal"), "CopyToClipBoard");
                }));
            }
        }

        #endregion Properties
        #region Methods
        /// <summary>
        /// Converts from decimal.
        /// </summary>
        /// <param name="decimalVal">The decimal value.</param>
        private void convertFromDecimal(string decimalVal) {
            // Text that does not parse throws inside the try. The other two boxes then keep their
            // previous values, and only the status message changes.
            try {
                StatusMessage = "Converting from Decimal";
                var decimalValue = long.Parse(decimalVal);
                // For a negative number, base-2 and base-16 conversion of a long gives the 64-bit
                // two's-complement form, for example -1 becomes sixteen F's in hexadecimal.
                var binaryValue = Convert.ToString(decimalValue, 2);
                var hexValue = Convert.ToString(decimalValue, 16).ToUpper();
                HexDecimalValue = hexValue;
                BinaryValue = binaryValue;
            } catch(Exception e) {
                // The exception message is shown to the user instead of being thrown, so a partly
                // typed value never breaks the binding.
                StatusMessage = "Error converting Decimal value: " + e.Message;
            }
        }
        /// <summary>
        /// Converts from binary.
        /// </summary>
        /// <param name="binaryValue">The binary value.</param>
        private void convertFromBinary(string binaryValue) {
            try {
                StatusMessage = "Converting from Binary";
                // A 64-digit input starting with 1 is read as a negative two's-complement long.
                long decimalVal = Convert.ToInt64(binaryValue, 2);
                var hexVal = Convert.ToString(decimalVal, 16).ToUpper();
                // Invariant culture keeps the decimal text free of any culture-specific
                // formatting.
                DecimalValue = decimalVal.ToString(CultureInfo.InvariantCulture);
                HexDecimalValue =  hexVal;
            } catch(Exception e) {
                StatusMessage = "Error converting Binary value: " + e.Message;
            }
        }
        /// <summary>
        /// Converts from hexadecimal.
        /// </summary>
        /// <param name="hexValue">The hexadecimal value.</param>
        private void convertFromHexDecimal(string hexValue) {
            try {
                StatusMessage = "Converting from Hex";
                // Lowercase hex digits parse too. The source box keeps its text as typed, and only
                // generated hex is uppercased.
                var decimalVal = Convert.ToInt64(hexValue, 16);
                var binaryVal = Convert.ToString(decimalVal, 2);
                BinaryValue = binaryVal;
                DecimalValue = decimalVal.ToString(CultureInfo.InvariantCulture);
            } catch(Exception e) {
                StatusMessage = "Error converting Hex value: " + e.Message;
            }
        }
        #endregion Methods
    }
}
