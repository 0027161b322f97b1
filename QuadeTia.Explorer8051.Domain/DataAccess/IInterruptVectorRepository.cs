/*
 * Declares disposable access to interrupt vectors: list all of them, or get a vector's name from
 * an address string.
 */
using System;
using QuadeTia.Explorer8051.Domain.BOs.Entities;

namespace QuadeTia.Explorer8051.Domain.DataAccess
{
    public interface IInterruptVectorRepository : IDisposable
    {
        InterruptVector[] ListAllInterruptVectors();

        string GetInterruptNameByAddress(string address);
    }
}
