namespace ZenreVex.Config  {
  public partial class DatabaseViewModel {
    public DatabaseViewModel(string name, string sizeString) {
      Name = name;
      SizeString = sizeString;
    }
  }
}
