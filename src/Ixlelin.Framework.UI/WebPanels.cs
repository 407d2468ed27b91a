/*
 * Stores per-session strings and VContexts, keyed by the screen's UID_CODE and a key joined with
 * "|".
 */
using System.Collections.Generic;

namespace Ixlelin.Framework.UI
{
    /// <summary>
    /// What a screen keeps between the requests of a session, by screen and key
    /// </summary>
    public class WebPanels
    {
        private Dictionary<string, object> _Values = new Dictionary<string, object>();

        public string this[string cUID_CODE, string cKey]
        {
            get
            {
                object oValue;
                // Strings and VContexts share one key space, so a key must be read back with the
                // accessor that stored it; a missing key gives "".
                return _Values.TryGetValue(cUID_CODE + "|" + cKey, out oValue) ? (string)oValue : "";
            }
            set { _Values[cUID_CODE + "|" + cKey] = value; }
        }

        public VContexts getVContexts(string cUID_CODE, string cKey)
        {
            object oValue;
            // A missing key gives a fresh VContexts that is not stored, so changes to it are kept
            // only after setValue.
            return _Values.TryGetValue(cUID_CODE + "|" + cKey, out oValue) ? (VContexts)oValue : new VContexts();
        }

        public void setValue(string cUID_CODE, string cKey, VContexts oValue)
        {
            _Values[cUID_CODE + "|" + cKey] = oValue;
        }
    }
}
