using System;

namespace Ixlelin.Framework
{
    /// <summary>
    /// A rule that a request broke: the field (Name), the code of the rule (Logistic) and a reference
    /// </summary>
    public class LogisticException : Exception
    {
        /// <summary>
        /// The message joins the two as "Name: Logistic", e.g. "DEPT_CODE: DataMiss"; Refx is kept
        /// apart.
        /// </summary>
        public LogisticException(string cName, string cLogistic, string cRefx)
            : base(cName + ": " + cLogistic)
        {
            Name = cName;
            Logistic = cLogistic;
            Refx = cRefx;
        }

        public string Name { get; private set; }
        public string Logistic { get; private set; }
        public string Refx { get; private set; }
    }
}
