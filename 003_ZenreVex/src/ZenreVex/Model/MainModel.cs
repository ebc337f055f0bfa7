namespace ZenreVex.Model
{
    /// <summary>
    /// State of the model as a whole: whether <see cref="ModelModule"/> may load its repositories from disk.
    /// </summary>
    public static class MainModel
    {
        public static bool IsModelLoadAvaliable { get; set; } = true;
    }
}
