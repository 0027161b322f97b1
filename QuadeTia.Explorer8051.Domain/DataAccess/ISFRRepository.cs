/*
 * Declares disposable lookups of SFR entries: list all of them, or find one by its address string.
 */
using System;
using QuadeTia.Explorer8051.Domain.BOs.Entities;

namespace QuadeTia.Explorer8051.Domain.DataAccess
{
    public interface ISFRRepository : IDisposable
    {
        SFR[] ListAllSFRs();

        SFR GetSFRByAddress(string address);
    }
}
