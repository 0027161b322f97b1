/*
 * Holds the outcome of parsing hex file content: byte totals, record start addresses and a list of
 * parsed-view rows.
 */
using System.Collections.Generic;

namespace QuadeTia.Explorer8051.Domain.BOs.DTOs
{
    public class ParseResult
    {
        public int OccupiedSizeInBytes { get; set; }

        public int CoveredAreaInBytes { get; set; }

        public IList<string> RecordStartAddresses { get; set; }

        public IList<ParsedSingleLineForParsedView> RecordViews { get; set; }
    }
}
