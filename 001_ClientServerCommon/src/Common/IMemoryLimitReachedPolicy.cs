namespace Common
{
    /// <summary>Decides from the machine's available memory and the process's used memory (MB) whether to free memory.</summary>
    public interface IMemoryLimitReachedPolicy
    {
        bool IsOutOfMemoryLimit(float availableMemoryMb, float usedMemoryMb);
    }
}
