/*
 * Declares disposable lookups over stored instructions: the full list, one entry by hex opcode,
 * all mnemonics, the operands for a mnemonic, and one entry by mnemonic with or without an
 * operand.
 */
using System;
using QuadeTia.Explorer8051.Domain.BOs.Entities;

namespace QuadeTia.Explorer8051.Domain.DataAccess
{
    public interface IInstructionRepository : IDisposable
    {
        Instruction[] ListAllInstructions();

        Instruction GetInstructionByHexCode(string hexCode);

        string[] GetAllMnemonics();

        string[] GetAllOperandsForMnemonic(string mnemonic);

        Instruction GetInstructionByMnemonicAndOperand(string mnemonic, string operand);

        Instruction GetSingleInstructionByMnemonic(string mnemonic);
    }
}
