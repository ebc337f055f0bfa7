using Common.ObjectCopier;
using ZenreVex.Common;

namespace ZenreVex.Model
{
    /// <summary>
    /// The badges' factory: a badge made new (the badges editor's create command) gets an empty expression, no border
    /// and the default font, which its view model reads.
    /// </summary>
    public class BadgeFactory : FactoryWithDialogs<Badge>
    {
        public BadgeFactory(IObjectCopier objectCopier, bool toCreateBaseObject) : base(objectCopier, toCreateBaseObject) { }

        public override Badge CreateObject(string newName)
        {
            return CreateObject(new Badge
            {
                StatisticalExpression = new StatisticalExpression(),
                Border = new BorderOptions(),
                FontOptions = FontOptions.Default,
            }, newName);
        }
    }
}
