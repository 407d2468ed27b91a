using System;

using Dot.StreamObject;

namespace Ixlelin.Framework
{
    /// <summary>
    /// Values as the screen shows them
    /// </summary>
    public class XConvert
    {
        public string ZZLiveBlock { get; set; } = "";
        public StreamContext Trans { get; set; }

        /// <summary>
        /// "yyyy/MM/dd HH:mm:ss", "" for a date never set
        /// </summary>
        public string ToDateTimeString(DateTime dtValue)
        {
            return dtValue == DateTime.MinValue ? "" : dtValue.ToString("yyyy/MM/dd HH:mm:ss");
        }

        public string ToString(string cText)
        {
            return cText ?? "";
        }
    }
}
