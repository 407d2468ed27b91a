namespace Ixlelin.Framework
{
    /// <summary>
    /// What an event asks of the business logic
    /// </summary>
    public class XEventArgs
    {
        /// <summary>
        /// Rows the event retrieves
        /// </summary>
        public int Top { get; set; } = 1;
        public VContexts Data { get; set; } = new VContexts();
        public string UDEF_CODE { get; set; } = "";
        public string Events { get; set; } = "";
        public string STATUS_CODE { get; set; } = "";
        public string Sender { get; set; } = "";
    }
}
