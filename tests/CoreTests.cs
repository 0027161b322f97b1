/*
 * Each job is resolved through CommonServiceLocator and run on one fixed three-record program.
 * That program holds 4 bytes at 0000 and 2 at 0008, so 6 bytes are occupied and 10 are spanned
 * from 0000 to 0009. The parse, memory map and cancellation tests await the async jobs with a
 * progress sink that reports nowhere. The Record and HexFile tests check the validity rules one
 * line or one whole file at a time, with one well-formed control input each.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Disassembler.AppComponent.ViewModels.DialogViewModels;
using QuadeTia.Explorer8051.Domain.BOs.LogicalModels;
using QuadeTia.Explorer8051.Domain.Services;
using QuadeTia.Explorer8051.Factories;
using Xunit;
using Record = QuadeTia.Explorer8051.Domain.BOs.LogicalModels.Record;

namespace QuadeTia.Explorer8051.Tests
{
    /// <summary>
    /// The disassembly jobs (validate, parse, memory map, instruction reference) as the program resolves them.
    /// </summary>
    public class CoreTests
    {
        // MOV A,P1 / MOV P2,A at 0000, SETB EA at 0008, end record; 0004..0007 is a gap.
        private const string Program = ":04000000E590F5A0F2\r\n:02000800D2AF75\r\n:00000001FF\r\n";

        /// <summary>
        /// A property, so the service is resolved again on each use.
        /// </summary>
        private static IAlgorithmService Algorithm => CommonServiceLocator.Resolve<IAlgorithmService>();

        /// <summary>
        /// Progress with no handler, so progress reports are dropped.
        /// </summary>
        private static readonly IProgress<int> NoProgress = new Progress<int>();

        [Fact]
        public void Validate_AcceptsAGoodFileAndRejectsABadChecksum()
        {
            Assert.True(Algorithm.ValidateHexFileContent(Program));
            // One wrong checksum in the first record is enough to reject the whole file.
            Assert.False(Algorithm.ValidateHexFileContent(Program.Replace("A0F2", "A0F3")));
        }

        [Fact]
        public async Task Parse_GivesHeaderRowsAndOneInstructionRowPerByte()
        {
            var result = await Algorithm.ParseHexFileContentAsync(Program, CancellationToken.None, NoProgress, true);

            // A header row, four byte rows, a header for the block at 0008, two byte rows, then a
            // final header: 9 rows.
            Assert.Equal(new[] { true, false, false, false, false, true, false, false, true }, result.RecordViews.Select(r => r.IsBlockHeader));
            Assert.Equal("0008", result.RecordViews[5].StartAddress);
            Assert.Equal("MOV A,data addr", result.RecordViews[1].MemoryLine.InstructionContent);
            Assert.Equal("SETB bit addr", result.RecordViews[6].MemoryLine.InstructionContent);
            Assert.Equal(6, result.OccupiedSizeInBytes);
            // Covered size counts the gap 0004..0007, occupied size does not: 10 against 6.
            Assert.Equal(10, result.CoveredAreaInBytes);
        }

        [Fact]
        public async Task MemoryMap_DecodesGapsOperandsAndInterruptVectors()
        {
            var result = await Algorithm.GenerateMemoryMapFromHexFileContentAsync(Program, CancellationToken.None, NoProgress, true);
            var rows = result.RecordViews;

            // One row per address from 0000 to 0009, gap included. Row 4 is a gap byte with no hex
            // code, shown as NOP.
            Assert.Equal(10, rows.Count);
            Assert.Equal("", rows[4].HexCode);
            Assert.Equal("NOP", rows[4].InstructionContent);
            // Rows 1, 3 and 9 are operand bytes, marked with the register or bit names P1, P2 and
            // EA.
            Assert.True(rows[1].IsData);
            Assert.Equal("P1", rows[1].DataMarker);
            Assert.Equal("P2", rows[3].DataMarker);
            Assert.Equal("EA", rows[9].DataMarker);
            // Address 0003 is an 8051 interrupt vector location, so its row carries a vector name.
            Assert.False(string.IsNullOrEmpty(rows[3].InterruptVectorName));
            Assert.Equal("11100101", rows[0].BinaryCode);
        }

        [Fact]
        public void InstructionReference_LooksUpByHexMnemonicAndBinary()
        {
            var instructions = CommonServiceLocator.Resolve<IInstructionSetService>();
            // The lookup takes lowercase hex, but HexCode comes back uppercase (E5).
            var byHex = instructions.GetInstructionByHexCode("e5");

            Assert.Equal("MOV", byHex.Mnemonic);
            Assert.Equal(2, byHex.NBytes);
            Assert.Equal("E5", instructions.GetInstructionByMnemonicAndOperand("MOV", "A,data addr").HexCode);
            Assert.Contains("A,data addr", instructions.GetOperandsForMnemonic("MOV"));
            // The result is padded to the requested 8 digits.
            Assert.Equal("11100101", Algorithm.ConvertHexToFormattedBinaryNumber("E5", 8));
            Assert.Contains(byHex.Description, CommonServiceLocator.Resolve<IReportingService>().GenerateInstructionDescription(byHex));
        }

        [Fact]
        public void InstructionReferenceWindow_FindsALowOpcodeByBinaryCode()
        {
            // Setting the binary code fills in the mnemonic and a two-digit hex code with its
            // leading zero.
            var window = new AssemblyReferenceViewModel { SelectedBinaryCode = "00000001" };

            Assert.Equal("AJMP", window.SelectedMnemonic);
            Assert.Equal("01", window.SelectedHexCode);
        }

        /// <summary>
        /// Each line breaks one rule, and the good line below shows the rejection comes from that
        /// one change.
        /// </summary>
        [Theory]
        [InlineData(":03000000E590F5A0F3")] // byte count does not match the data
        [InlineData(":04000000E590F5A0F3")] // checksum
        [InlineData("04000000E590F5A0F2")] // no colon
        public void Record_RejectsMalformedLines(string line)
        {
            Assert.False(new Record(line).IsValid);
            Assert.True(new Record(":04000000E590F5A0F2").IsValid);
        }

        [Fact]
        public void HexFile_RulesOnWholeFiles()
        {
            // A data record with no end record is not a valid file.
            Assert.False(new HexFile(":04000000E590F5A0F2\r\n").IsValid);
            // Files with LF-only line endings are accepted.
            Assert.True(new HexFile(Program.Replace("\r\n", "\n")).IsValid);
            // A truncated record such as :00 invalidates the whole file, and null content gives an
            // invalid file rather than an exception.
            Assert.False(new HexFile(":00\r\n:00000001FF").IsValid);
            Assert.False(new HexFile(null).IsValid);
            // An extended linear address record carries no code: sizes and the address map ignore it.
            var extended = new HexFile(":020000040000FA\r\n" + Program);
            Assert.Equal(new[] { 6, 10 }, new[] { extended.SizeInByte, extended.CoveredBytes });
            Assert.Equal("E5", extended.AddressAndCodePairs["0000"]);
            // Two records at the same address make the constructor throw instead of giving an
            // invalid file.
            Assert.Throws<ArgumentException>(() => new HexFile(":0100040000FB\r\n:0100040000FB\r\n:00000001FF"));
        }

        [Fact]
        public async Task Parse_StopsWhenCancelled()
        {
            var cancelled = new CancellationTokenSource();
            // The token is cancelled before the call. ThrowsAnyAsync also accepts subclasses such
            // as TaskCanceledException.
            cancelled.Cancel();
            await Assert.ThrowsAnyAsync<OperationCanceledException>(() => Algorithm.ParseHexFileContentAsync(Program, cancelled.Token, NoProgress, true));
        }
    }
}
