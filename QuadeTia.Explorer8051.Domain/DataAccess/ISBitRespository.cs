/*
 * Declares disposable lookups of SBit entries: list all of them, or find one by its address
 * string.
 */
using System;
using QuadeTia.Explorer8051.Domain.BOs.Entities;

namespace QuadeTia.Explorer8051.Domain.DataAccess
{
    public interface ISBitRespository : IDisposable
    {
        SBit[] ListAllSbits();

        SBit GetSbitByAddress(string address);
    }
}
