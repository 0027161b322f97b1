/*
 * Declares a disposable source for the circuit background image path.
 */
using System;

namespace QuadeTia.Explorer8051.Domain.DataAccess
{
    public interface IResourcePathRepository : IDisposable
    {
        string GetCircuitBackgroundImagePath();
    }
}
