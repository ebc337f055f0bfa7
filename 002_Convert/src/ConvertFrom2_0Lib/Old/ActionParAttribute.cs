namespace ConvertFrom2_0Lib.Old
{
    public partial class ActionParAttribute
    {
        public ActionParAttribute(string englishDescription, string russianDescription, int importance, bool isLeftRange, bool isRightRange, bool isBoolValue)
        {
            EnglishDescription = englishDescription;
            RussianDescription = russianDescription;
            Importance = importance;
            IsLeftRange = isLeftRange;
            IsRightRange = isRightRange;
            IsBoolValue = isBoolValue;
        }
    }
}
