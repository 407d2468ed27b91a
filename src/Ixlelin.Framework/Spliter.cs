/*
 * Parses text such as a=1|b=2 into key and value pairs read through the indexer. Split must run
 * before any lookup; until then every key reads as "".
 */
using System;
using System.Text;

namespace Ixlelin.Framework
{
    /// <summary>
    /// "KEY=VALUE" pairs split from a text, each pair Base64 encoded when DecodeBase64
    /// </summary>
    public class Spliter
    {
        private string _Text;
        private VContexts _Values = new VContexts();

        public Spliter(string cText)
        {
            _Text = cText ?? "";
        }

        public char Separator { get; set; } = '|';
        public char Separatorb { get; set; } = '=';
        public bool DecodeBase64 { get; set; }

        public string this[string cKey]
        {
            get { return _Values.getValue(cKey); }
        }

        public void Split()
        {
            foreach (string cPart in _Text.Split(Separator))
            {
                // With DecodeBase64 each part must be Base64 of UTF-8 text; a malformed part makes
                // Convert.FromBase64String throw FormatException.
                string cPair = DecodeBase64 ? Encoding.UTF8.GetString(Convert.FromBase64String(cPart)) : cPart;
                int nAt = cPair.IndexOf(Separatorb);
                // Splits at the first Separatorb only, so x=a=b gives x mapped to a=b. Parts with
                // no separator or an empty key are skipped, and a later duplicate key overwrites
                // an earlier one.
                if (nAt > 0)
                {
                    _Values[cPair.Substring(0, nAt)] = cPair.Substring(nAt + 1);
                }
            }
        }
    }
}
