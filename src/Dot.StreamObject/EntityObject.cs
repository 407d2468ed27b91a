namespace Dot.StreamObject
{
    /// <summary>
    /// Base of the entities stored in the database
    /// </summary>
    public abstract class EntityObject
    {
        /// <summary>
        /// True once the row was read from, or written to, the database
        /// </summary>
        public bool Verified { get; internal set; }
    }
}
