namespace ZenreVex.Database.Services
{
    public partial class ImportMemoryLimitPolicy
    {
        public ImportMemoryLimitPolicy(float maxUsedMemoryMb)
        {
            this.maxUsedMemoryMb = maxUsedMemoryMb;
        }
    }
}
