using Common;

namespace ZenreVex.Common
{
    public partial class MemoryLogger
    {
        /// <summary>Watches the memory the program uses and the memory left on the machine.</summary>
        public MemoryLogger()
        {
            _memoryProvider = new MemoryProvider();
        }
    }
}
