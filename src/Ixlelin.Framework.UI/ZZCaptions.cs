/*
 * Caches every ZZCAPTION row in memory, keyed by UID_CODE and LABEL_ID joined with "|".
 * LoadCaption must run before Caption can return anything but the label id.
 */
using Dot.StreamObject;

namespace Ixlelin.Framework.UI
{
    /// <summary>
    /// The captions of the screens' labels (ZZCAPTION); a label without one shows its id
    /// </summary>
    public class ZZCaptions
    {
        private VContexts _Captions = new VContexts();

        public string DbName { get; set; } = "";

        public void LoadCaption()
        {
            StreamContext oTrans = new StreamContext(DbName);
            foreach (VContexts oRow in VContexts.Select(oTrans, "SELECT UID_CODE, LABEL_ID, CAPTION FROM ZZCAPTION"))
            {
                _Captions[oRow["UID_CODE"] + "|" + oRow["LABEL_ID"]] = oRow["CAPTION"];
            }
            oTrans.Close();
        }

        public string Caption(string cUID_CODE, string cLABEL_ID)
        {
            string cCaption = _Captions.getValue(cUID_CODE + "|" + cLABEL_ID);
            // An empty stored caption counts as missing, so label NAME with no caption row returns
            // NAME.
            return cCaption == "" ? cLABEL_ID : cCaption;
        }
    }
}
