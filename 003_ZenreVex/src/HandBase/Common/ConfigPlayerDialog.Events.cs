using System;

namespace ZenreVex.Common
{
    public partial class ConfigPlayerDialog
    {
        /// <summary>
        /// Raised with the player or the alias selected in a player dialog
        /// </summary>
        public event Action<object> OnSelectedEntityAction;
    }
}
