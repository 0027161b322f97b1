/*
 * Looks up SFR entries by address in a table parsed from an XML string resource on first use and
 * kept until Dispose clears it.
 */
using System;
using System.Linq;
using FrameworkExtensions;
using QuadeTia.Explorer8051.Domain.BOs.Entities;
using QuadeTia.Explorer8051.Domain.DataAccess;

namespace QuadeTia.Explorer8051.DALXmlResource.Repositories
{
    public class SFRRepository : ISFRRepository, IDisposable
    {
        private SFR[] _loadedTable = null;

        public SFR GetSFRByAddress(string address)
        {
            // Null when no entry has the address, and throws if more than one does.
            return ListAllSFRs().SingleOrDefault(x => x.Address == address);
        }


        public SFR[] ListAllSFRs()
        {
            if (_loadedTable != null)
                return _loadedTable;
            _loadedTable = Serialization.DeserializeFromXMLStr<SFR[]>(Properties.Resources.SFRs);
            return _loadedTable;
        }


        public void Dispose()
        {
            _loadedTable = null;
            System.GC.Collect();
        }
    }
}
