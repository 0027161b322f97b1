/*
 * Carries the totals, record start addresses and per-address memory view rows that a memory-map
 * generation returns.
 */
using System.Collections.Generic;

namespace QuadeTia.Explorer8051.Domain.BOs.DTOs
{
    public class MemoryMapResult
    {
        public int OccupiedSizeInBytes { get; set; }

        public int CoveredAreaInBytes { get; set; }

        public IList<string> RecordStartAddresses { get; set; }

        public IList<ParsedSingleLineForMemoryView> RecordViews { get; set; }
    }
}
