/*
 * Splits hex file text into line records and checks each one through Record. If every record
 * passes and the last line is the end-of-file record, it builds an address-to-code table,
 * per-record start addresses and two size figures. The constructor runs every step once, in order,
 * so the properties are fixed after construction. Each helper re-parses the strings in RecordsList
 * into new Record objects rather than sharing them.
 */
using System;
using System.Collections;
using System.Linq;
using System.Text.RegularExpressions;

namespace QuadeTia.Explorer8051.Domain.BOs.LogicalModels
{
    public class HexFile
    {
        private readonly string _hexContent;

        public HexFile(string hexFileContent)
        {
            // A null input returns here, leaving IsValid false, RecordsList null and TotalRecords
            // zero.
            if (hexFileContent == null)
                return;

            _hexContent = hexFileContent.Trim();
            populateRecordList();

            TotalRecords = RecordsList.Length;

            // This needs RecordsList, so it must follow populateRecordList.
            var valid = validateHex();

            if (valid)
            {
                // Hashtable.Add throws on a repeated key, so two records that cover the same
                // address make construction throw.
                populateAddressDataPair();

                // The end-of-file record maps to "EOF", and any other record maps to its four
                // address digits; for example, ":10010000..." gives "0100".
                RecordStartAddresses =
                    RecordsList.Select(thisRecord =>
                                       thisRecord == ":00000001FF" ? "EOF" : thisRecord.Substring(3, 4)).ToArray();

                IsValid = true;

                SizeInByte = getSize();

                // This is one past the highest code address, not the count of filled bytes, so
                // gaps between records are included.
                CoveredBytes = getCoveredSizeByte();
            }
            else
            {
                IsValid = false;
            }
        }

        public bool IsValid { get; private set; }

        public int TotalRecords { get; }

        public string[] RecordsList { get; private set; }

        public int SizeInByte { get; private set; }

        public int CoveredBytes { get; private set; }

        public string[] RecordStartAddresses { get; private set; }

        public Hashtable AddressAndCodePairs { get; private set; }

        private void populateRecordList()
        {
            // RecordsList stays null if the split throws.
            RecordsList = null;
            try
            {
                // Records are split on CRLF or on a bare LF.
                RecordsList = Regex.Split(_hexContent,
                                          "\\r?\\n",
                                          RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Singleline);
            }
            catch
            {
            }
        }

        private bool validateHex()
        {
            // The trimmed last line must match exactly; a lowercase "ff" checksum fails here.
            if (RecordsList[RecordsList.Length - 1].Trim() != ":00000001FF")
                return false;

            return RecordsList.All(record => (new Record(record.Trim())).IsValid);
        }

        private int getSize()
        {
            // Counts the code bytes of every record; only data records hold code.
            return RecordsList.Sum(mRecord => new Record(mRecord).CodeList.Count);
        }


        /// <summary>
        /// Returns one past the highest code address of any record. For example, data at
        /// 0x0000-0x000F and 0x0100-0x0103 gives 0x103 + 1 = 260. With no code bytes at all, it
        /// returns 1.
        /// </summary>
        private int getCoveredSizeByte()
        {
            int lastAddress = 0;

            for (int i = 0; i < TotalRecords; i++)
            {
                var thisRecord = new Record(RecordsList[i]);

                if (thisRecord.AddressListDecimal.Count > 0)
                {
                    lastAddress = Math.Max(lastAddress, thisRecord.AddressListDecimal[thisRecord.AddressListDecimal.Count - 1]);
                }
            }

            return lastAddress + 1;
        }


        /// <summary>
        /// Keys are the four-digit uppercase hex addresses from Record, and values are their
        /// two-character code strings.
        /// </summary>
        private void populateAddressDataPair()
        {
            AddressAndCodePairs = new Hashtable();

            for (int i = 0; i < TotalRecords; i++)
            {
                var thisRecord = new Record(RecordsList[i]);

                for (int j = 0; j < thisRecord.AddressListHex.Count; j++)
                {
                    AddressAndCodePairs.Add(thisRecord.AddressListHex[j], thisRecord.CodeList[j]);
                }
            }
        }
    }
}
