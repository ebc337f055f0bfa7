namespace ZenreVex.Common
{
  public partial class TableSize
  {
    public TableSize()
    {
    }

    public TableSize(int columns, int rows)
    {
      Columns = columns;
      Rows = rows;
    }
  }
}
