using System;

namespace Common
{
    /// <summary>Content that is loaded in the background before it is shown, and can ask to be loaded again.</summary>
    public interface IRequireLoad
    {
        event Action ReloadRequested;

        void Load();

        void Reload();
    }
}
