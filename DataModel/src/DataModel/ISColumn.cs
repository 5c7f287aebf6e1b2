/*
 * Column subtype with no members of its own; it can copy an existing Column.
 */
namespace DataModel
{
    public class ISColumn : Column
    {
        public ISColumn()
        {
        }

        public ISColumn(Column c)
        {
            Copy(c);
        }
    }
}
