using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using QuadeTia.Explorer8051.Domain.BOs.DTOs;
using QuadeTia.Explorer8051.Domain.BOs.Entities;
using QuadeTia.Explorer8051.Domain.BOs.LogicalModels;
using QuadeTia.Explorer8051.Domain.DataAccess;
using QuadeTia.Explorer8051.Domain.Services;

namespace QuadeTia.Explorer8051.Services
{
    /// <summary>
    /// Takes care of the Logic
    /// </summary>
    public class AlgorithmService : IAlgorithmService
    {

        #region "Instance Variables"
        /// <summary>
        /// The instruction repository
        /// </summary>
        private readonly IInstructionRepository _instructionRepository;
        /// <summary>
        /// The intterupt vector repository
        /// </summary>
        private readonly IInterruptVectorRepository _interruptVectorRepository;
        /// <summary>
        /// The sbit repository
        /// </summary>
        private readonly ISBitRespository _sbitRepository;
        /// <summary>
        /// The sfr repository
        /// </summary>
        private readonly ISFRRepository _sfrRepository; 
        #endregion
      
        #region "Constructors"
        /// <summary>
        /// Initializes a new instance of the <see cref="AlgorithmService"/> class.
        /// </summary>
        /// <param name="instructionRepository">The instruction repository.</param>
        /// <param name="interruptVectorRepository">The interrupt vector repository.</param>
        /// <param name="sbitRepository">The sbit repository.</param>
        /// <param name="sfrRepository">The sfr repository.</param>
        public AlgorithmService(IInstructionRepository instructionRepository, IInterruptVectorRepository interruptVectorRepository, ISBitRespository sbitRepository, ISFRRepository sfrRepository)
        {
            _instructionRepository = instructionRepository;
            _interruptVectorRepository = interruptVectorRepository;
            _sbitRepository = sbitRepository;
            _sfrRepository = sfrRepository;
        } 
        #endregion

        #region "Methods - Public"
        /// <summary>
        /// Converts Hex Number to Formatted Binary Number.
        /// </summary>
        /// <param name="hexCode">The hex code.</param>
        /// <param name="NumberOfDigits">The number of digits.</param>
        /// <returns></returns>
        public string ConvertHexToFormattedBinaryNumber(string hexCode, int NumberOfDigits)
        {
            // Stays empty if the hex text cannot be parsed, because the catch below swallows the
            // exception and the caller gets an empty string instead of an error.
            string returnValue = string.Empty;
            try
            {
                // Parses the text as base 16 and re-renders it in base 2 without leading zeros.
                // For example "1F" becomes 31, which becomes "11111".
                returnValue = Convert.ToString(Convert.ToInt32(hexCode, 16), 2);
                // Left-pads with zeros up to NumberOfDigits. With "1F" and 8 digits the result is
                // "00011111". A value already longer than NumberOfDigits is never truncated.
                for (int length = returnValue.Length, i = 0; i < NumberOfDigits - length; i++)
                {
                    returnValue = "0" + returnValue;
                }
            }
            catch
            {

            }
            return returnValue;
        }
        /// <summary>
        /// This methode is used to parse the asociated document in hex
        /// Converted to use task based approach
        /// </summary>
        /// <param name="hexFileContent">The hex file content.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <param name="progress">The progress.</param>
        /// <param name="validateHexContent"></param>
        /// <returns>Parse result.</returns>
        public Task<ParseResult> ParseHexFileContentAsync(string hexFileContent, CancellationToken cancellationToken, IProgress<int> progress, bool validateHexContent = true)
        {

            return Task.Factory.StartNew(() =>
            {
                List<ParsedSingleLineForParsedView> outputRecords = new List<ParsedSingleLineForParsedView>();
                HexFile hexFileObject = new HexFile(hexFileContent);
                if (validateHexContent && !hexFileObject.IsValid)
                {
                    // Throw an Exception / return the control 
                    throw new Exception("The Hex File is not Valid");
                }
                // Counts how many of the following bytes are still operands of the last decoded
                // opcode. It is shared across records by ref, so an instruction that ends one
                // record carries its operand count into the next record.
                int trackerToCalculateIfTheCodeIsData = 0;
                Instruction ownerInstruction = null;
                //This methode parses and return the ParseResult 
                for (int i = 0; i < hexFileObject.TotalRecords; i++)
                {
                    // Cancellation is checked per record and per byte, so a long file stops
                    // quickly once the token is signalled.
                    cancellationToken.ThrowIfCancellationRequested();
                    Record record = new Record(hexFileObject.RecordsList[i]);

                    // A record with no code bytes, such as an end-of-file record, gets only a
                    // header row and no memory lines.
                    if (record.CodeList.Count > 0)
                    {
                        for (int countCode = 0; countCode < record.CodeList.Count; countCode++)
                        {
                            cancellationToken.ThrowIfCancellationRequested();
                            // Each address in the record is decoded in file order, and decoding
                            // depends on the shared tracker. Reordering these calls would shift
                            // which bytes count as opcodes and which count as operands.
                            ParsedSingleLineForMemoryView memoryView = prepareAParsedLine(record.AddressListHex[countCode], hexFileObject, ref trackerToCalculateIfTheCodeIsData, ref ownerInstruction);
                            // A header row goes in front of the byte row whenever the address
                            // starts a record, or is address 0000.
                            if (memoryView.IsStartOfBlock)
                            {
                                outputRecords.Add(new ParsedSingleLineForParsedView
                                                      {
                                                          IsBlockHeader = true,
                                                          StartAddress = record.AddressListHex[0],
                                                          ByteCountHex = record.ByteCountHex,
                                                          ByteCountDecimal = record.ByteCountDecimal,
                                                          RecordType = record.RecordType,
                                                          CheckSum = record.CheckSum,
                                                          RecordTypeDescription = record.RecordTypePhrase
                                                      });

                            }
                            outputRecords.Add(new ParsedSingleLineForParsedView
                                                  {
                                                      StartAddress = record.AddressListHex[0],
                                                      ByteCountHex = record.ByteCountHex,
                                                      ByteCountDecimal = record.ByteCountDecimal,
                                                      RecordType = record.RecordType,
                                                      CheckSum = record.CheckSum,
                                                      RecordTypeDescription = record.RecordTypePhrase,
                                                      MemoryLine = memoryView
                                                  });
                        }
                    }
                    else
                    {

                        outputRecords.Add(new ParsedSingleLineForParsedView()
                                              {
                                                  IsBlockHeader = true,
                                                  ByteCountHex = record.ByteCountHex,
                                                  ByteCountDecimal = record.ByteCountDecimal,
                                                  RecordType = record.RecordType,
                                                  CheckSum = record.CheckSum,
                                                  RecordTypeDescription = record.RecordTypePhrase
                                              });
                    }
                    // Return the Progress
                    progress.Report(((i + 1) * 100) / hexFileObject.TotalRecords);
                }

                // Progress is reported as an integer percent. For example, after 3 of 12 records
                // it reports (3 * 100) / 12 = 25.
                return new ParseResult
                           {
                               CoveredAreaInBytes = hexFileObject.CoveredBytes,
                               OccupiedSizeInBytes = hexFileObject.SizeInByte,
                               RecordStartAddresses = hexFileObject.RecordStartAddresses,
                               RecordViews = outputRecords
                           };
            }, cancellationToken);
        }

        /// <summary>
        /// Generates the memory map from hex file content.
        /// </summary>
        /// <param name="hexFileContent">Content of the hex file.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <param name="progress">The progress.</param>
        /// <param name="validateHexContent"></param>
        /// <returns>Memory map result.</returns>
        public Task<MemoryMapResult> GenerateMemoryMapFromHexFileContentAsync(string hexFileContent, CancellationToken cancellationToken, IProgress<int> progress, bool validateHexContent = true)
        {
            return Task.Factory.StartNew(() =>
            {
                List<ParsedSingleLineForMemoryView> outputRecords = new List<ParsedSingleLineForMemoryView>();
                HexFile hexFileObject = new HexFile(hexFileContent);
                if (validateHexContent && !hexFileObject.IsValid)
                {
                    // Throw an Exception / return the control 
                    throw new Exception("The Hex File is not Valid");
                }
                // Sorts the start addresses in place, so the HexFile's array is also left sorted
                // when it is returned in the result.
                Array.Sort(hexFileObject.RecordStartAddresses);
                cancellationToken.ThrowIfCancellationRequested();
                int trackerToCalculateIfTheCodeIsData = 0;
                Instruction ownerInstruction = null;
                //This methode parses and return the ParseResult 
                for (int i = 0; i < hexFileObject.CoveredBytes; i++)
                {
                    cancellationToken.ThrowIfCancellationRequested();
                    // Every address from 0 up to CoveredBytes - 1 is visited, including gaps that
                    // the file does not fill. A gap has an empty HexCode and is decoded as opcode
                    // "00".
                    string inAddressInHex = convertDecimalTo4DigitHex(i);
                    ParsedSingleLineForMemoryView memoryView = prepareAParsedLine(inAddressInHex, hexFileObject, ref trackerToCalculateIfTheCodeIsData, ref ownerInstruction);
                    // Return the Progress
                    progress.Report(((i + 1) * 100) / hexFileObject.CoveredBytes);
                    outputRecords.Add(memoryView);
                }
                return new MemoryMapResult
                {
                    RecordStartAddresses = hexFileObject.RecordStartAddresses,
                    CoveredAreaInBytes = hexFileObject.CoveredBytes,
                    OccupiedSizeInBytes = hexFileObject.SizeInByte,
                    RecordViews = outputRecords
                };
            }, cancellationToken);

        }

        /// <summary>
        /// Prepares a parsed line.
        /// </summary>
        /// <param name="hexAddress">The in address in hex.</param>
        /// <param name="hexFileObject">The hex file object.</param>
        /// <param name="trackerToCalculateIfTheCodeIsData">The tracker to calculate if the code is data.</param>
        /// <returns></returns>
        private ParsedSingleLineForMemoryView prepareAParsedLine(string hexAddress, HexFile hexFileObject, ref int trackerToCalculateIfTheCodeIsData, ref Instruction ownerInstruction)
        {
            ParsedSingleLineForMemoryView parsedLineForMemoryView = new ParsedSingleLineForMemoryView { HexAddress = hexAddress };
            // Address 0000 always counts as a block start, even when no record begins there. The
            // lookup ignores case, but the 0000 check expects the upper-case four-digit form.
            if (hexFileObject.RecordStartAddresses.Contains(parsedLineForMemoryView.HexAddress, StringComparer.OrdinalIgnoreCase) || parsedLineForMemoryView.HexAddress == "0000")
            {
                parsedLineForMemoryView.IsStartOfBlock = true;
            }
            //Fetch The Interrupt Vector Table Name
            parsedLineForMemoryView.InterruptVectorName = _interruptVectorRepository.GetInterruptNameByAddress(parsedLineForMemoryView.HexAddress);
            //Now Populate the Paresd Code
            parsedLineForMemoryView.HexCode = (hexFileObject.AddressAndCodePairs.ContainsKey(parsedLineForMemoryView.HexAddress)) ? hexFileObject.AddressAndCodePairs[parsedLineForMemoryView.HexAddress].ToString() : string.Empty;  
            // A zero tracker means this byte is an opcode. Any other value means the byte is an
            // operand of the preceding opcode.
            if (trackerToCalculateIfTheCodeIsData == 0)
            {
                // A missing byte is looked up as "00", so a gap still yields an instruction, and
                // its NBytes advances the tracker.
                Instruction tempInstruction = _instructionRepository.GetInstructionByHexCode(parsedLineForMemoryView.HexCode.Equals(string.Empty) ? "00" : parsedLineForMemoryView.HexCode);
                //Populate the Instruction Conteont
                parsedLineForMemoryView.InstructionContent = tempInstruction.Mnemonic;
                //Check whether the instruction has operands and append it if it has
                if (!(tempInstruction.Operands.Equals("noperand", StringComparison.OrdinalIgnoreCase)))
                {
                    parsedLineForMemoryView.InstructionContent += string.Format(" {0}", tempInstruction.Operands);
                }
                parsedLineForMemoryView.SizeInBytes = tempInstruction.NBytes;
                // Sets the number of operand bytes that follow. For example, a 3-byte instruction
                // sets the tracker to 2, and the next two bytes are then marked as data.
                trackerToCalculateIfTheCodeIsData = tempInstruction.NBytes - 1;
                ownerInstruction = tempInstruction;
                parsedLineForMemoryView.IsData = false;
            }
            else
            {
                parsedLineForMemoryView.InstructionContent = parsedLineForMemoryView.HexCode;
                parsedLineForMemoryView.IsData = true;
                //check whether it is a SFR or an Sbit ,populate the datamarker and markerdescription
                SFR tempSfr = _sfrRepository.GetSFRByAddress(parsedLineForMemoryView.HexCode);
                SBit tempSBit = _sbitRepository.GetSbitByAddress(parsedLineForMemoryView.HexCode);
                // The SFR and sbit checks below test the Operands and NBytes of the opcode that owns
                // this operand byte.
                Instruction tempInstruction = ownerInstruction;
                // If instructions has 2 bytes then the SFR will occupy the second byte
                // If instructions has 3 bytes then the SFR will occupy either second byte or third byte 
                if (tempSfr != null && tempInstruction.Operands.Contains("data addr"))
                {
                    //Two Parts
                    if (tempInstruction.NBytes == 2 || (tempInstruction.NBytes == 3 && ((trackerToCalculateIfTheCodeIsData == 2 && tempInstruction.Operands.Contains("data addr,"))
                        || (trackerToCalculateIfTheCodeIsData == 1 && tempInstruction.Operands.Contains(",data addr,")))))
                    {
                        parsedLineForMemoryView.DataMarker = tempSfr.Name;
                        parsedLineForMemoryView.DataMarkerDescription = "Special Function Register (SFR)";
                    }
                }
                else if (tempSBit != null && tempInstruction.Operands.Contains("bit addr"))
                {
                    //Two Parts
                    if (tempInstruction.NBytes == 2 || (tempInstruction.NBytes == 3 && ((trackerToCalculateIfTheCodeIsData == 2 && tempInstruction.Operands.Contains("bit addr,"))
                        || (trackerToCalculateIfTheCodeIsData == 1 && tempInstruction.Operands.Contains(",bit addr,")))))
                    {
                        parsedLineForMemoryView.DataMarker = tempSBit.Name;
                        parsedLineForMemoryView.DataMarkerDescription = "Sbit";
                    }
                }
                // Counts down to 0, and the next byte after that is decoded as an opcode again.
                trackerToCalculateIfTheCodeIsData = trackerToCalculateIfTheCodeIsData - 1;
            }
            // Populate Binary Address
            parsedLineForMemoryView.BinaryAddress = ConvertHexToFormattedBinaryNumber(parsedLineForMemoryView.HexAddress,
                                                                                      16);
            // Populate Binary Code
            parsedLineForMemoryView.BinaryCode = (hexFileObject.AddressAndCodePairs.ContainsKey(parsedLineForMemoryView.HexAddress))
                ? ConvertHexToFormattedBinaryNumber(hexFileObject.AddressAndCodePairs[parsedLineForMemoryView.HexAddress].ToString(), 8)
                : string.Empty;

            return parsedLineForMemoryView;
        }

        /// <summary>
        /// To Validate a Hex File's Content
        /// </summary>
        /// <param name="hexFileContent"></param>
        /// <returns></returns>
        public bool ValidateHexFileContent(string hexFileContent)
        {
            HexFile hexFileObject = new HexFile(hexFileContent);
            return hexFileObject.IsValid;
        }
        #endregion

        #region "Methods - Private"
        /// <summary>
        /// Converts the decimal to4 digit hex.
        /// </summary>
        /// <param name="decimalValue">The decimal value.</param>
        /// <returns>A 4 digit hex value</returns>
        private static string convertDecimalTo4DigitHex(int decimalValue)
        {
            string hexValue;
            // Pads to four upper-case hex digits. For example, 10 gives "000a", which becomes
            // "000A", and 300 gives "012c", which becomes "012C". Values of 65536 and above come
            // out with more than four digits.
            if (decimalValue < 16)
                hexValue = "000" + Convert.ToString(decimalValue, 16);
            else if (decimalValue < 256 && decimalValue >= 16)
                hexValue = "00" + Convert.ToString(decimalValue, 16);
            else if (decimalValue < 4096 && decimalValue >= 256)
                hexValue = "0" + Convert.ToString(decimalValue, 16);
            else
                hexValue = Convert.ToString(decimalValue, 16);
            return hexValue.ToUpper();
        } 
        #endregion

        #region "IDispose"
        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            // Disposes all four repositories that were passed in, so they must not be shared with
            // anything that outlives this service.
            _instructionRepository.Dispose();
            _interruptVectorRepository.Dispose();
            _sbitRepository.Dispose();
            _sfrRepository.Dispose();
        } 
        #endregion



    }
}
