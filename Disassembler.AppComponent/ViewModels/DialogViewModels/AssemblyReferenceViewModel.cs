/*
 * Backs a dialog where the user looks up one instruction by choosing a mnemonic and operand or by
 * typing its hex or binary code, and keeps all four inputs and the derived details (bytes, cycles,
 * oscillator periods, flags, HTML description) in step. Each input setter asks the instruction set
 * service for a match and passes it to updatePropertiesForInstruction, which writes the result
 * back into the other inputs and the detail properties. The shared _dataRetrieving flag makes
 * those write-backs only store and notify instead of starting new lookups. The _selecting and
 * _typing flags stop the field being edited from being overwritten. The three services are
 * resolved in the constructor and released by Dispose.
 */
namespace Disassembler.AppComponent.ViewModels.DialogViewModels
{
    using System;
    using System.Globalization;
    using ApplicationBase.ViewControls;
    using FrameworkExtensions.MVVMCore;
    using QuadeTia.Explorer8051.Domain.BOs.Entities;
    using QuadeTia.Explorer8051.Domain.Services;
    using QuadeTia.Explorer8051.Factories;

    public class AssemblyReferenceViewModel : ViewModelBase, IDisposable
    {
        #region data members
        private readonly IInstructionSetService _instructionSetService;

        private readonly IAlgorithmService _algorithmService;

        private readonly IReportingService _reportingService;
        
        private string _selectedMnemonic;

        private string _selectedOperand;

        private string _selectedHexCode;

        /// <summary>
        /// True while one input setter's lookup and write-back are running; any input setter
        /// reached during that time only stores its value and raises notification.
        /// </summary>
        private bool _dataRetrieving;

        private string _selectedBinaryCode;

        private string _selectedInstructionBytes;

        private string _selectedInstructionCycles;

        private string _selectedInstructionOscPeriod;

        private string _selectedInstructionExecutionTime;

        /// <summary>
        /// These four flags mark which input started the current lookup, so
        /// updatePropertiesForInstruction leaves that input exactly as the user entered it.
        /// </summary>
        private bool _typingHex;

        private bool _typingBinary;

        private bool _selectingOperand;

        private bool _selectingMnemonic;

        private string _selectedInstructionCFlag;

        private string _selectedInstructionOvFlag;

        private string _selectedInstructionAcFlag;

        private string _selectedInstructionDescriptionHtml;

        /// <summary>
        /// Cached after first use by EmptyHtmlDocWithCircuitBack.
        /// </summary>
        private string _emptyHtmlDocWithCircuitBack;

        #endregion

        #region ctor

        /// <summary>
        /// Services come from the service locator rather than the caller; in design mode the
        /// mnemonic list stays an empty array so the designer never calls the service.
        /// </summary>
        public AssemblyReferenceViewModel()
        {
            _instructionSetService = CommonServiceLocator.Resolve<IInstructionSetService>();
            _algorithmService = CommonServiceLocator.Resolve<IAlgorithmService>();
            _reportingService = CommonServiceLocator.Resolve<IReportingService>();
            if (!IsInDesignMode)
            {
                // The field is assigned directly, so no PropertyChanged is raised for Mnemonics
                // here.
                _mnemonics = _instructionSetService.GetAllMnemonics();
            }
        }

        #endregion

        #region public properties

        public string SelectedMnemonic
        {
            get { return _selectedMnemonic; }
            set
            {
                if (_selectedMnemonic != value)
                {
                    _selectedMnemonic = value;
                    OnPropertyChanged(() => SelectedMnemonic);
                    // Set before the lookup so updatePropertiesForInstruction does not write a
                    // mnemonic back into this property while it is being chosen.
                    _selectingMnemonic = true;
                    var opr = _instructionSetService.GetOperandsForMnemonic(value);
                    // The operand list follows every mnemonic change, including one written back
                    // after hex or binary input.
                    Operands = opr;
                    // Reached when the mnemonic is written back during another input's lookup:
                    // only the operand list is refreshed and the flag is cleared before returning.
                    if (_dataRetrieving)
                    {
                        _selectingMnemonic = false;
                        return;
                    }
                    _dataRetrieving = true;
                    // Relies on the service returning at least one operand; because
                    // _dataRetrieving is already true, this assignment only stores and notifies.
                    SelectedOperand = opr[0];
                    var theInstruction = _instructionSetService.GetSingleInstructionByMnemonic(SelectedMnemonic);
                    // The instruction comes from the mnemonic alone, so SelectedOperand is then
                    // overwritten with that instruction's own Operands, replacing the opr[0] set
                    // above.
                    updatePropertiesForInstruction(theInstruction);
                    _dataRetrieving = false;
                    _selectingMnemonic = false;
                }
            }
        }

        public string SelectedOperand
        {
            get { return _selectedOperand; }
            set
            {
                if (_selectedOperand != value)
                {
                    _selectedOperand = value;
                    OnPropertyChanged(() => SelectedOperand);
                    // A write-back from another input's lookup stops here after storing the value.
                    if (_dataRetrieving)
                    {
                        return;
                    }
                    _dataRetrieving = true;
                    _selectingOperand = true;
                    // Pairs the current mnemonic with the new operand, so the mnemonic must
                    // already be set for a match to be found.
                    var theInstruction = _instructionSetService.GetInstructionByMnemonicAndOperand(SelectedMnemonic, value);
                    updatePropertiesForInstruction(theInstruction);
                    _selectingOperand = false;
                    _dataRetrieving = false;
                }
            }
        }

        public string SelectedHexCode
        {
            get { return _selectedHexCode; }
            set
            {
                if (_selectedHexCode != value)
                {
                    _selectedHexCode = value;
                    OnPropertyChanged(() => SelectedHexCode);
                    if (_dataRetrieving)
                    {
                        return;
                    }
                    _dataRetrieving = true;
                    _typingHex = true;
                    // A failing lookup is shown as an error message and leaves the other fields as
                    // they were.
                    try
                    {
                        var theInstruction = _instructionSetService.GetInstructionByHexCode(value);
                        updatePropertiesForInstruction(theInstruction);
                    }
                    catch (Exception exception)
                    {
                        CustomMessageBox.ShowError(exception.Message, "");
                    }
                    // Cleared after the try and catch, so they are reset whether the lookup
                    // succeeded or threw.
                    _typingHex = false;
                    _dataRetrieving = false;
                }
            }
        }

        public string SelectedBinaryCode
        {
            get { return _selectedBinaryCode; }
            set
            {
                if (_selectedBinaryCode != value)
                {
                    _selectedBinaryCode = value;
                    OnPropertyChanged(() => SelectedBinaryCode);
                    if (_dataRetrieving)
                    {
                        return;
                    }
                    _dataRetrieving = true;
                    _typingBinary = true;
                    try
                    {
                        // Binary text is turned into two-digit hex before the lookup, for example
                        // "10000000" becomes "80" and "00000001" becomes "01". Empty input falls back
                        // to "00", and text that is not binary throws and is reported below.
                        var hexCode = string.IsNullOrWhiteSpace(value)
                            ? "00"
                            : Convert.ToString(Convert.ToInt64(value, 2), 16).PadLeft(2, '0');
                        // Values above 255 give longer hex, for example "100000000" becomes "100",
                        // and that text goes to the lookup unchanged.
                        var theInstruction = _instructionSetService.GetInstructionByHexCode(hexCode);
                        updatePropertiesForInstruction(theInstruction);
                    }
                    catch (Exception exception)
                    {
                        CustomMessageBox.ShowError(exception.Message, "");
                    }
                    _typingBinary = false;
                    _dataRetrieving = false;
                }
            }
        }

        private string[] _mnemonics = new string[0];
        /// <summary>
        /// Arrays are compared by reference, so a new array with the same contents still counts as
        /// a change and raises notification.
        /// </summary>
        public string[] Mnemonics
        {
            get { return _mnemonics; }
            set
            {
                if (!Equals(_mnemonics, value))
                {
                    _mnemonics = value;
                    OnPropertyChanged(() => Mnemonics);
                }
            }
        }

        private string[] _operands = new string[0];
        public string[] Operands
        {
            get { return _operands; }
            set
            {
                if (!Equals(_operands, value))
                {
                    _operands = value;
                    OnPropertyChanged(() => Operands);
                }
            }
        }

        public string SelectedInstructionDescriptionHtml
        {
            get { return _selectedInstructionDescriptionHtml; }
            // Private setter: only updatePropertiesForInstruction assigns the description.
            private set
            {
                if (_selectedInstructionDescriptionHtml != value)
                {
                    _selectedInstructionDescriptionHtml = value;
                    OnPropertyChanged(() => SelectedInstructionDescriptionHtml);
                }
            }
        }

        public string SelectedInstructionBytes
        {
            get { return _selectedInstructionBytes; }
            private set
            {
                if (_selectedInstructionBytes != value)
                {
                    _selectedInstructionBytes = value;
                    OnPropertyChanged(() => SelectedInstructionBytes);
                }
            }
        }

        public string SelectedInstructionCycles
        {
            get { return _selectedInstructionCycles; }
            private set
            {
                if (_selectedInstructionCycles != value)
                {
                    _selectedInstructionCycles = value;
                    OnPropertyChanged(() => SelectedInstructionCycles);
                }
            }
        }

        public string SelectedInstructionOscPeriod
        {
            get { return _selectedInstructionOscPeriod; }
            private set
            {
                if (_selectedInstructionOscPeriod != value)
                {
                    _selectedInstructionOscPeriod = value;
                    OnPropertyChanged(() => SelectedInstructionOscPeriod);
                }
            }
        }

        public string SelectedInstructionExecutionTime
        {
            get { return _selectedInstructionExecutionTime; }
            private set
            {
                if (_selectedInstructionExecutionTime != value)
                {
                    _selectedInstructionExecutionTime = value;
                    OnPropertyChanged(() => SelectedInstructionExecutionTime);
                }
            }
        }

        public string SelectedInstructionCFlag
        {
            get { return _selectedInstructionCFlag; }
            set
            {
                if (_selectedInstructionCFlag != value)
                {
                    _selectedInstructionCFlag = value;
                    OnPropertyChanged(() => SelectedInstructionCFlag);
                }
            }
        }

        public string SelectedInstructionOVFlag
        {
            get { return _selectedInstructionOvFlag; }
            set
            {
                if (_selectedInstructionOvFlag != value)
                {
                    _selectedInstructionOvFlag = value;
                    OnPropertyChanged(() => SelectedInstructionOVFlag);
                }
            }
        }
    
        public string SelectedInstructionACFlag
        {
            get { return _selectedInstructionAcFlag; }
            set
            {
                if (_selectedInstructionAcFlag != value)
                {
                    _selectedInstructionAcFlag = value;
                    OnPropertyChanged(() => SelectedInstructionACFlag);
                }
            }
        }
        #endregion

        #region services

        /// <summary>
        /// Copies a looked-up instruction into every property, or clears them when the lookup
        /// returned null. It runs with _dataRetrieving already set, so each input it assigns only
        /// stores and notifies. Writing SelectedMnemonic here still refreshes Operands, because
        /// that setter loads the operand list before checking the flag.
        /// </summary>
        private void updatePropertiesForInstruction(Instruction theInstruction)
        {
            if (theInstruction != null)
            {
                if (!_selectingMnemonic)
                {
                    SelectedMnemonic = theInstruction.Mnemonic;
                }
                if (!_selectingOperand)
                {
                    SelectedOperand = theInstruction.Operands;
                }
                if (!_typingHex)
                {
                    SelectedHexCode = theInstruction.HexCode;
                }
                if (!_typingBinary)
                {
                    // The binary field shows the hex code as an 8-digit binary number.
                    SelectedBinaryCode = _algorithmService.ConvertHexToFormattedBinaryNumber(theInstruction.HexCode, 8);
                }
                SelectedInstructionBytes =
                    theInstruction.NBytes.ToString(CultureInfo.InvariantCulture);
                SelectedInstructionCycles =
                    theInstruction.Cycles.ToString(CultureInfo.InvariantCulture);
                // Oscillator periods are 12 per machine cycle; for example 2 cycles gives "24".
                var oscPeriod = (12 *
                                 Convert.ToInt32(theInstruction.Cycles)).ToString(CultureInfo.InvariantCulture);
                SelectedInstructionOscPeriod = oscPeriod;
                // Execution time is shown with the same value as the oscillator period count.
                SelectedInstructionExecutionTime =
                    oscPeriod;
                SelectedInstructionCFlag = theInstruction.CFlag;
                SelectedInstructionACFlag = theInstruction.ACFlag;
                SelectedInstructionOVFlag = theInstruction.OVFlag;
                SelectedInstructionDescriptionHtml =
                    _reportingService.GenerateInstructionDescription(theInstruction);
            }
            else
            {
                // No match: every input except the one being edited is cleared, so a partial or
                // unknown code stays in its box.
                if (!_selectingMnemonic)
                {
                    SelectedMnemonic = null;
                }
                if (!_selectingOperand)
                {
                    SelectedOperand = null;
                } if (!_typingHex)
                {
                    SelectedHexCode = null;
                } if (!_typingBinary)
                {
                    SelectedBinaryCode = null;
                }
                SelectedInstructionBytes = null;
                SelectedInstructionCycles = null;
                SelectedInstructionOscPeriod = null;
                SelectedInstructionExecutionTime = null;
                SelectedInstructionCFlag = null;
                SelectedInstructionACFlag = null;
                SelectedInstructionOVFlag = null;
                // Instead of null, the description shows the empty document with the circuit
                // background.
                SelectedInstructionDescriptionHtml = EmptyHtmlDocWithCircuitBack;
            }
        }

        #endregion
        /// <summary>
        /// Generated by the reporting service on first read and reused afterwards.
        /// </summary>
        public string EmptyHtmlDocWithCircuitBack
        {
            get
            {
                return _emptyHtmlDocWithCircuitBack ?? (_emptyHtmlDocWithCircuitBack =
                    _reportingService.GenerateEmptyDocumentWithCircuitBackground());
            }
        }


        #region cleanup

        /// <summary>
        /// Releases the three services resolved in the constructor; no lookup may run after this.
        /// </summary>
        public void Dispose()
        {
            _instructionSetService.Dispose();
            _algorithmService.Dispose();
            _reportingService.Dispose();
        }

        #endregion

    }
}
