namespace Common
{
    /// <summary>
    /// Finds the view model of a given type above a view model, through the Parent chain.
    /// </summary>
    public static class ViewModelTreeExtensions
    {
        public static T FindParent<T>(this IHasParent item) where T : class
        {
            return ViewModelTreeHelper.FindParent<T>(item);
        }
    }
}
