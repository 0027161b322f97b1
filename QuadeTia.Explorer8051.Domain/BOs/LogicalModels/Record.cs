/*
 * Parses and checks one Intel HEX record line. The line passes when the byte sum is a multiple of
 * 256 and the data length matches the byte count field; the end-of-file record is accepted
 * outright. A valid record exposes its header fields, a type phrase, and three parallel lists: its
 * code bytes with their decimal and four-digit hex addresses. populateCodeList must run before
 * populateAddressListAll, which sizes both address lists from CodeList. An invalid or blank line
 * leaves IsValid false and the lists null.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace QuadeTia.Explorer8051.Domain.BOs.LogicalModels
{
    public class Record
    {
        /// <summary>
        /// Built for each valid record, and only to look up RecordTypePhrase.
        /// </summary>
        private Hashtable _recordTypeHash;
        private readonly string _recordString;
        private readonly string _address;

        public Record(string recordStr)
        {
            // A blank line returns before _recordString is set, so IsValid stays false.
            if (string.IsNullOrWhiteSpace(recordStr))
                return;

            var record = recordStr.Trim();
            _recordString = record;
            var valid = verifyHexRecord();

            if (valid)
            {
                // The table must exist before the RecordTypePhrase lookup below. A type outside 00
                // to 05 finds no entry, so the ToString call on the null lookup throws.
                prepareRecordTypeHash();

                IsValid = true;

                ByteCountHex = record.Substring(1, 2);

                ByteCountDecimal = Convert.ToInt32(ByteCountHex, 16);

                _address = record.Substring(3, 4);

                RecordType = record.Substring(7, 2);

                RecordTypePhrase = _recordTypeHash[RecordType].ToString();

                // The data digits lie between the nine-character header and the two-digit
                // checksum; for example, ":0300300002337A1E" gives "02337A" and checksum "1E".
                string m_dataString = record.Substring(9, record.Length - 11);

                CheckSum = record.Substring(record.Length - 2, 2);

                // Only a data record holds code; the payload of an address record (02-05) is not
                // code at its address field.
                populateCodeList(RecordType == "00" ? m_dataString : string.Empty);

                populateAddressListAll();
            }
            else
            {
                IsValid = false;
            }
        }

        public bool IsValid { get; private set; }

        public string ByteCountHex { get; }

        public int ByteCountDecimal { get; private set; }

        public string RecordType { get; }

        public string RecordTypePhrase { get; private set; }

        public IList<int> AddressListDecimal { get; private set; }

        public IList<string> AddressListHex { get; private set; }

        public IList<string> CodeList { get; private set; }

        public string CheckSum { get; private set; }

        private bool verifyHexRecord()
        {
            if (string.IsNullOrWhiteSpace(_recordString))
                return false;

            // The end-of-file line skips the checksum and length checks below.
            if (_recordString == ":00000001FF")
                return true;

            // A record shorter than colon, count, address, type and checksum is rejected too.
            if (!_recordString.StartsWith(":") || _recordString.Length < 11)
                return false;

            var checksum = calculateCheckSum(_recordString);
            if (checksum != 0)
                return false;

            // The data must hold two hex digits per counted byte; for example, a count of "03"
            // needs exactly six data digits.
            var byteCount = Convert.ToInt32(_recordString.Substring(1,2), 16);
            var recordData = _recordString.Substring(9, _recordString.Length - 11);
            return recordData.Trim().Length == (2*byteCount);
        }

        /// <summary>
        /// Sums every two-character pair after the leading colon, checksum byte included, and
        /// returns the gap up to the next multiple of 256, so a correct record gives 0. For
        /// example, ":0300300002337A1E" sums to 256, and 256*ceil(256/256) - 256 = 0. If a pair is
        /// not valid hex, Convert throws and -1 is returned.
        /// </summary>
        private static int calculateCheckSum(string recordDigits)
        {
            string tobeCalculated;

            tobeCalculated = Regex.Replace(recordDigits,
                                           @"\A:",
                                           "",
                                           RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Singleline);

            int checkSum = -1;
            try
            {
                var validDigitRegExp = new Regex("[\\w]{2}", RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Singleline);
                var match = validDigitRegExp.Match(tobeCalculated);
                var actualHexDigitSum = 0;

                while (match.Success)
                {
                    actualHexDigitSum += Convert.ToInt32(match.Value, 16);
                    match = match.NextMatch();
                }

                var ceiledNearestDecimalValue = Convert.ToInt32(Math.Ceiling((double)(actualHexDigitSum/256f)));
                checkSum = (256*ceiledNearestDecimalValue) - actualHexDigitSum;
            }
            catch
            {
            }

            return checkSum;
        }

        /// <summary>
        /// Gives each code byte the address start + i. For example, start 0x00FE with three bytes
        /// yields 254, 255 and 256, written as "00FE", "00FF" and "0100". A record with no code
        /// bytes gets empty lists.
        /// </summary>
        private void populateAddressListAll()
        {
            var startAddressDecimal = Convert.ToInt32(_address, 16);

            AddressListDecimal = new List<int>();

            AddressListHex = new List<string>();

            for (int i = 0; i < CodeList.Count; i++)
            {
                var thisAddressDecimal = startAddressDecimal + i;

                AddressListDecimal.Add(thisAddressDecimal);

                // Pads to four digits below 0x1000. Addresses from 0x1000 up are unpadded, so a
                // sum past 0xFFFF gives five digits.
                var thisAddressHex = thisAddressDecimal < 16
                                   ? $"000{Convert.ToString(thisAddressDecimal, 16)}"
                                   : (thisAddressDecimal < 256 && thisAddressDecimal >= 16
                                      ? $"00{Convert.ToString(thisAddressDecimal, 16)}"
                                      : (thisAddressDecimal < 4096 && thisAddressDecimal >= 256
                                         ? $"0{Convert.ToString(thisAddressDecimal, 16)}"
                                         : Convert.ToString(thisAddressDecimal, 16)));

                AddressListHex.Add(thisAddressHex.ToUpper());
            }
        }

        private void populateCodeList(string m_dataString)
        {
            try
            {
                // Splits the data digits into consecutive two-character pairs in order; an empty
                // string yields an empty list.
                var validDigitRegExp = new Regex("[\\w]{2}", RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Singleline);
                var match = validDigitRegExp.Match(m_dataString);
                CodeList = new List<string>();
                while (match.Success)
                {
                    CodeList.Add(match.Value);
                    match = match.NextMatch();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Maps each two-digit record type code to its phrase.
        /// </summary>
        private void prepareRecordTypeHash()
        {
            _recordTypeHash = new Hashtable
                                  {
                                      {"00", "Data Record"},
                                      {"01", "End of File Record"},
                                      {"02", "Extended Segment _address Record"},
                                      {"03", "Start Segment _address Record"},
                                      {"04", "Extended Linear _address Record"},
                                      {"05", "Start Linear _address Record"}
                                  };
        }
    }
}
