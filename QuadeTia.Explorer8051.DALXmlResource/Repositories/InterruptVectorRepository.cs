/*
 * Maps interrupt vector addresses to names using a table parsed once from an XML string resource
 * and cached until Dispose clears it.
 */
using System;
using System.Linq;
using FrameworkExtensions;
using QuadeTia.Explorer8051.Domain.BOs.Entities;
using QuadeTia.Explorer8051.Domain.DataAccess;

namespace QuadeTia.Explorer8051.DALXmlResource.Repositories
{
    public class InterruptVectorRepository : IInterruptVectorRepository, IDisposable
    {
        private InterruptVector[] _loadedTable = null;
        public string GetInterruptNameByAddress(string address)
        {
            // Returns null for an unknown address and throws if two vectors share the address,
            // matched by exact string comparison.
            return ListAllInterruptVectors().Where(x => x.Address == address).Select(x => x.InterruptName).SingleOrDefault();
        }

        public InterruptVector[] ListAllInterruptVectors()
        {
            if (_loadedTable != null)
                return _loadedTable;
            _loadedTable = Serialization.DeserializeFromXMLStr<InterruptVector[]>(Properties.Resources.InterruptVectors);
            return _loadedTable;
        }


        public void Dispose()
        {
            _loadedTable = null;
            System.GC.Collect();
        }
    }
}
