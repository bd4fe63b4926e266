/*
 * Plain holder for one sortable row: order key, unique name, captions, match flag and amount.
 */
namespace Evnevo.FRInfoProcessor.Data
{
    internal class SSSortableHendoList
    {
        public double Order;
        public string UniqueName;
        public string BaseCaption;
        public string Caption;
        public bool IsMatched;

        public decimal Amount;
    }
}
