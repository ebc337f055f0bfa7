/*
 * Fluent builder in which Columns and Rows store table dimensions and return the same builder, so
 * calls can chain.
 */
namespace ZenreVex.Model.Builders
{

    public class StatsTableBuilder
    {
        private int _columns;
        private int _rows;

        public StatsTableBuilder Columns(int columns)
        {
            _columns = columns;
            return this;
        }


        public StatsTableBuilder Rows(int rows)
        {
            _rows = rows;
            return this;
        }
    }
}
