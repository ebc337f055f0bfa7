namespace CalsaLia.Common
{
    public partial class MultiLangDescriptionAttribute
    {
        public MultiLangDescriptionAttribute(string engDes, string rusDes)
        {
            this.engDes = engDes;
            this.rusDes = rusDes;
        }
    }
}
