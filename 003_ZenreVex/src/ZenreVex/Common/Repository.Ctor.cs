using System.Collections.Generic;
using Common;

namespace ZenreVex.Common
{
    public partial class Repository<T>
    {
        public Repository(ISaveLoadObjectService saveLoader, string directory, string extension, string directoryInBin)
        {
            _saveLoader = saveLoader;
            _directory = directory;
            _extension = extension;
            _directoryInBin = directoryInBin;

            DicId_Object = new Dictionary<int, T>();
            ListObjects = new List<T>();
        }
    }
}
