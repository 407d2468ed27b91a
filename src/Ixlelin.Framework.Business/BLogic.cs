using Dot.StreamObject;

namespace Ixlelin.Framework.Business
{
    /// <summary>
    /// Base of the business logic: the signed-on session, its user and the database context
    /// </summary>
    public class BLogic
    {
        public string ZZLiveBlock { get; set; } = "";
        public StreamContext Trans { get; set; }
        public string ZZLOGON_ID { get; set; } = "";
    }
}
