/*
 * Declares disposable instruction-set lookups: one instruction by hex opcode, all mnemonics, the
 * operands for a mnemonic, and one instruction by mnemonic with or without an operand.
 */
using System;
using QuadeTia.Explorer8051.Domain.BOs.Entities;

namespace QuadeTia.Explorer8051.Domain.Services
{
    public interface IInstructionSetService : IDisposable
    {
        Instruction GetInstructionByHexCode(string hexCode);

        string[] GetAllMnemonics();

        string[] GetOperandsForMnemonic(string mnemonic);

        Instruction GetInstructionByMnemonicAndOperand(string mnemonic, string operand);

        Instruction GetSingleInstructionByMnemonic(string mnemonic);
    }
}
