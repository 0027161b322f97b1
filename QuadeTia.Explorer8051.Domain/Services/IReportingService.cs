/*
 * Declares disposable report builders: a text description of a given instruction, and an empty
 * document with the circuit background.
 */
using System;
using QuadeTia.Explorer8051.Domain.BOs.Entities;

namespace QuadeTia.Explorer8051.Domain.Services
{
    public interface IReportingService : IDisposable
    {
        string GenerateInstructionDescription(Instruction instruction);

        string GenerateEmptyDocumentWithCircuitBackground();
    }
}
