namespace Common
{
    public class MemoryEventArgs
    {
        public float AvailableMemoryMb;

        public float UsedMemoryMb;

        /// <summary>True when the process's own use passed the limit; false when the machine is short of memory
        /// whatever the process uses (a critical state).</summary>
        public bool OverpassMemoryLimit;

        public override string ToString()
        {
            return $"available {AvailableMemoryMb:0} MB, used {UsedMemoryMb:0} MB, overpass {OverpassMemoryLimit}";
        }
    }
}
