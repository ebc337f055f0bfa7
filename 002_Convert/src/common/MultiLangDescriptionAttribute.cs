/*
 * An attribute holding English and Russian descriptions and a detailed-description prefix for each
 * language. Each value is a plain read/write property over a private field, with no checks.
 */
using System;

namespace CalsaLia.Common
{
    public partial class MultiLangDescriptionAttribute : Attribute
    {
        private string engDes;
        private string rusDes;
        private string engDetailedDesPrefix;
        private string rusDetailedDesPrevix;
        public string EngDes
        {
            get { return engDes; }
            set { engDes = value; }
        }
        public string RusDes
        {
            get { return rusDes; }
            set { rusDes = value; }
        }
        public string EngDetailedDesPrefix
        {
            get { return engDetailedDesPrefix; }
            set { engDetailedDesPrefix = value; }
        }
        /// <summary>
        /// The property keeps the field's spelling, so any attribute usage must name it
        /// RusDetailedDesPrevix.
        /// </summary>
        public string RusDetailedDesPrevix
        {
            get { return rusDetailedDesPrevix; }
            set { rusDetailedDesPrevix = value; }
        }
    }
}
