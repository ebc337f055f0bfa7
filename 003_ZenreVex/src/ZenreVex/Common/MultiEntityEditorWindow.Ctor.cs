namespace ZenreVex.Common
{
    public partial class MultiEntityEditorWindow<T>
    {
        /// <summary>
        /// The editor of a kind of entity (badges, expression stats), laid out by MultiEntityEditorWindowStyle: once
        /// its entities' tree is loaded, the thumb beside it resizes it.
        /// </summary>
        public MultiEntityEditorWindow()
        {
            Loaded += EntitiesTree_Loaded;
        }
    }
}
