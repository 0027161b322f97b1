/*
 * Answers lookups over an instruction table that is parsed from an XML string resource on first
 * use and then kept in memory. Every query goes through ListAllInstructions, so the first call
 * pays the parse cost and later calls filter the cached array. Dispose drops the cache, and a
 * later query parses the resource again.
 */
using System;
using System.Linq;
using FrameworkExtensions;
using QuadeTia.Explorer8051.Domain.BOs.Entities;
using QuadeTia.Explorer8051.Domain.DataAccess;

namespace QuadeTia.Explorer8051.DALXmlResource.Repositories
{
    public class InstructionRepository : IInstructionRepository, IDisposable
    {
        /// <summary>
        /// Null until the first ListAllInstructions call, then shared by every query.
        /// </summary>
        private Instruction[] _loadedTable = null;

        /// <summary>
        /// Each mnemonic appears once even when it has several operand forms, sorted by default
        /// string ordering.
        /// </summary>
        public string[] GetAllMnemonics()
        {
            return ListAllInstructions().Select(x => x.Mnemonic)
                                        .Distinct()
                                        .OrderBy(x => x)
                                        .ToArray() ;
        }

        public Instruction[] ListAllInstructions()
        {
            if (_loadedTable != null)
                return _loadedTable;
            _loadedTable = Serialization.DeserializeFromXMLStr<Instruction[]>(Properties.Resources.InstructionSet);
            return _loadedTable;
        }

        public string[] GetAllOperandsForMnemonic(string mnemonic)
        {
            return ListAllInstructions().Where(x => x.Mnemonic == mnemonic)
                                        .Select(x => x.Operands)
                                        .Distinct()
                                        .OrderBy(x => x)
                                        .ToArray();
        }

        public Instruction GetInstructionByMnemonicAndOperand(string mnemonic, string operand)
        {
            // Returns null when no entry matches both strings exactly, using case-sensitive
            // comparison.
            return ListAllInstructions().FirstOrDefault(x => x.Mnemonic == mnemonic && x.Operands == operand);
        }


        public Instruction GetSingleInstructionByMnemonic(string mnemonic)
        {
            return ListAllInstructions().FirstOrDefault(x => x.Mnemonic == mnemonic);
        }



        public void Dispose()
        {
            _loadedTable = null;
            System.GC.Collect();
        }


        public Instruction GetInstructionByHexCode(string hexCode)
        {
            // SingleOrDefault returns null when no entry has the hex code and throws if two
            // entries share it.
            return ListAllInstructions().SingleOrDefault(x => x.HexCode == hexCode);
        }
    }
}
