/*
 * Declares the hex-processing operations. They cover formatting a hex code as a binary string of a
 * given digit count, a synchronous validity check on hex file content, and two asynchronous passes
 * over that content. One pass yields record-level rows in a ParseResult, and the other yields
 * per-address rows in a MemoryMapResult. Both asynchronous calls accept a cancellation token and
 * an integer progress reporter, and a flag says whether to validate the content.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using QuadeTia.Explorer8051.Domain.BOs.DTOs;

namespace QuadeTia.Explorer8051.Domain.Services
{
    public interface IAlgorithmService : IDisposable
    {
        string ConvertHexToFormattedBinaryNumber(string hexCode, int NumberOfDigits);

        Task<ParseResult> ParseHexFileContentAsync(string hexFileContent,
                                                   CancellationToken cancellationToken,
                                                   IProgress<int> progress,
                                                   bool validateHexContent);

        Task<MemoryMapResult> GenerateMemoryMapFromHexFileContentAsync(string hexFileContent,
                                                                       CancellationToken cancellationToken,
                                                                       IProgress<int> progress,
                                                                       bool validateHexContent);

        bool ValidateHexFileContent(string hexFileContent);
    }
}
