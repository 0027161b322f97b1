using System;
using QuadeTia.Explorer8051.Domain.BOs.Entities;
using QuadeTia.Explorer8051.Domain.DataAccess;
using QuadeTia.Explorer8051.Domain.Services;

namespace QuadeTia.Explorer8051.Services
{
    /// <summary>
    /// Takes care of the Instruction Set of the 8051 MicroController
    /// </summary>
    public class InstructionSetService : IInstructionSetService
    {
        /// <summary>
        /// The instruction repository
        /// </summary>
        readonly private IInstructionRepository _instructionRepository;

        #region "Constructors"
        /// <summary>
        /// Initializes a new instance of the <see cref="InstructionSetService" /> class.
        /// </summary>
        /// <param name="instructionRepository">The instruction repository.</param>
        public InstructionSetService(IInstructionRepository instructionRepository)
        {
            _instructionRepository = instructionRepository;
        } 
        #endregion

        #region "Public Methods"

        /// <summary>
        /// Returns the Instruction of the 8051 MicroController that matches the hex code
        /// </summary>
        /// <param name="hexCode"></param>
        /// <returns>The matching Instruction</returns>
        public Instruction GetInstructionByHexCode(string hexCode)
        {
            // Upper-cases the code so a lower-case "e4" finds the same instruction as "E4". A null
            // code is turned into an empty string rather than passed on.
            string uppperHexCode = hexCode?.ToUpper() ?? string.Empty;
            return _instructionRepository.GetInstructionByHexCode(uppperHexCode);
        }

        /// <summary>
        /// Returns all Mnemonics of the Instruction Set
        /// </summary>
        /// <returns></returns>
        public string[] GetAllMnemonics()
        {
            return _instructionRepository.GetAllMnemonics();
        }

        /// <summary>
        /// For a given Mnemonic Returns its Operands
        /// </summary>
        /// <param name="mnemonic"></param>
        /// <returns></returns>
        public string[] GetOperandsForMnemonic(string mnemonic)
        {
            // Unlike the hex code lookup, the mnemonic is passed through without changing its
            // case.
            return _instructionRepository.GetAllOperandsForMnemonic(mnemonic);
        }

        /// <summary>
        /// Returns the  8051 Instruction that matches the mnemonic and operand provided
        /// </summary>
        /// <param name="mnemonic"></param>
        /// <param name="operand"></param>
        /// <returns></returns>
        public Instruction GetInstructionByMnemonicAndOperand(string mnemonic, string operand)
        {
            return _instructionRepository.GetInstructionByMnemonicAndOperand(mnemonic, operand);
        }

        /// <summary>
        /// Gets the single instruction by mnemonic.
        /// </summary>
        /// <param name="mnemonic">The mnemonic.</param>
        /// <returns></returns>
        public Instruction GetSingleInstructionByMnemonic(string mnemonic)
        {
            return _instructionRepository.GetSingleInstructionByMnemonic(mnemonic);
        }
        #endregion

        #region "Dispose"
        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            // Disposes the repository that was passed in, so it must not be shared with a
            // longer-lived owner.
            _instructionRepository.Dispose();
        }

        #endregion

    }
}
