/*
 * Looks up SBit entries by address in a table parsed once from an XML string resource and cached
 * in _loadedTable until Dispose.
 */
using System;
using System.Linq;
using FrameworkExtensions;
using QuadeTia.Explorer8051.Domain.BOs.Entities;
using QuadeTia.Explorer8051.Domain.DataAccess;

namespace QuadeTia.Explorer8051.DALXmlResource.Repositories
{
    public class SBitRespository : ISBitRespository, IDisposable
    {
        private SBit[] _loadedTable = null;

        public SBit GetSbitByAddress(string address)
        {
            // Fills the cache through ListAllSbits, which repeats the same null check, so the
            // resource is parsed only once.
            if (_loadedTable == null)
                _loadedTable = ListAllSbits();
            // Null when no entry has the address, and throws if several do.
            return _loadedTable.SingleOrDefault(x => x.Address == address);
        }


        public SBit[] ListAllSbits()
        {
            if (_loadedTable != null)
                return _loadedTable;
            _loadedTable = Serialization.DeserializeFromXMLStr<SBit[]>(Properties.Resources.Sbits);
            return _loadedTable;
        }


        public void Dispose()
        {
            _loadedTable = null;
            System.GC.Collect();
        }
    }
}
