/*
 * Defines row shapes for two views of parsed hex content. A parsed-view row carries a record's
 * header fields, and through MemoryLine it carries a memory-view row describing one address with
 * its hex, binary and instruction forms. The length attributes bound the fixed-width fields, such
 * as two hex digits for a byte or a record type.
 */
using System.ComponentModel.DataAnnotations;

namespace QuadeTia.Explorer8051.Domain.BOs.DTOs
{
    public class ParsedSingleLineForParsedView
    {
        public bool IsBlockHeader { get; set; }

        public string StartAddress { get; set; }

        [StringLength(2)]
        public string ByteCountHex { get; set; }

        public int ByteCountDecimal { get; set; }

        [StringLength(2)]
        public string RecordType { get; set; }

        public string RecordTypeDescription { get; set; }

        [StringLength(2)]
        public string CheckSum { get; set; }

        public ParsedSingleLineForMemoryView MemoryLine { get; set; }
    }

    public class ParsedSingleLineForMemoryView
    {
        [StringLength(4)]
        public string HexAddress { get; set; }

        [StringLength(2)]
        public string HexCode { get; set; }

        public string InstructionContent { get; set; }
 
        /// <summary>
        /// Sixteen binary digits cover the same range as the four-digit HexAddress, and eight cover
        /// the two-digit HexCode.
        /// </summary>
        [StringLength(16)]
        public string BinaryAddress { get; set; }

        [StringLength(8)]
        public string BinaryCode { get; set; }

        public string InterruptVectorName { get; set; }

        public bool IsStartOfBlock { get; set; }

        public bool IsData { get; set; }

        public int SizeInBytes { get; set; }

        public string DataMarker { get; set; }

        public string DataMarkerDescription { get; set; }
    }
}
