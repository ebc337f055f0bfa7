namespace ZenreVex.Model
{
    public enum HandStrengthOperators
    {
        And,
        Or,
        Not,
        AndNot,
        OrNot
    }
}
