// Stand-in for Prism 4's SubscriptionToken (no registry serves Prism 4): what Subscribe hands back.
namespace Microsoft.Practices.Prism.Events
{
    public class SubscriptionToken
    {
    }
}
