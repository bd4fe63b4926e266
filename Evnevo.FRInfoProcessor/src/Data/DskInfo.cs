/*
 * Maps one XML element of a .dsk file onto a flat record. The constructor looks up a fixed set of
 * child elements by name and copies their text into the properties, either as strings or through
 * SelectSingleNodeToInt. Nothing else is taken from the node, and the object keeps no reference to
 * it after construction.
 */
using System.Xml;

namespace Evnevo.FRInfoProcessor.Data
{
    /// <summary>
    /// .dskファイル情報
    /// </summary>
    internal class DskInfo
    {
        /// <summary>
        /// マスタコード
        /// </summary>
        public int MasterCode { get; set; }

        /// <summary>
        /// ユニーク名
        /// </summary>
        public string UniqueName { get; set; }

        /// <summary>
        /// 親ユニーク名
        /// </summary>
        public string ParentUniqueName { get; set; }

        /// <summary>
        /// 表示名称
        /// </summary>
        public string Caption { get; set; }

        /// <summary>
        /// 場所名称
        /// </summary>
        public string ClassCaption { get; set; }

        /// <summary>
        /// 貸借
        /// </summary>
        public int Balance { get; set; }

        /// <summary>
        /// タイプ
        /// </summary>
        public int ItemType { get; set; }

        /// <summary>
        /// 期間タイプ
        /// </summary>
        public int PeriodType { get; set; }

        /// <summary>
        /// 深さ
        /// </summary>
        public int Depth { get; set; }

        /// <summary>
        /// 系譜
        /// </summary>
        public int Lineage { get; set; }

        /// <summary>
        /// 表示順序
        /// </summary>
        public int DispOrder { get; set; }

        /// <summary>
        /// リンク科目コード
        /// </summary>
        public int LinkedKmkCode { get; set; }

        /// <summary>
        /// XmlNodeで初期化
        /// </summary>
        /// <param name="node">XmlNode</param>
        public DskInfo(XmlNode node)
        {
            // .dskファイルのエレメントとの紐づき
            this.MasterCode = node.SelectSingleNodeToInt("MasterCode");
            // Each name is an XPath relative to node, so only the first direct child with that
            // name is read. A missing child leaves the four string properties null rather than
            // empty.
            this.UniqueName = node.SelectSingleNode("UniqueName")?.InnerText;
            this.ParentUniqueName = node.SelectSingleNode("ParentUniqueName")?.InnerText;
            this.Caption = node.SelectSingleNode("Caption")?.InnerText;
            this.ClassCaption = node.SelectSingleNode("ClassCaption")?.InnerText;
            this.Balance = node.SelectSingleNodeToInt("Balance");
            // ItemType is filled from the child named "Type", not "ItemType"; this is the only
            // place where the property name and the element name differ.
            this.ItemType = node.SelectSingleNodeToInt("Type");
            this.PeriodType = node.SelectSingleNodeToInt("PeriodType");
            this.Depth = node.SelectSingleNodeToInt("Depth");
            this.Lineage = node.SelectSingleNodeToInt("Lineage");
            this.DispOrder = node.SelectSingleNodeToInt("DispOrder");
            this.LinkedKmkCode = node.SelectSingleNodeToInt("LinkedKmkCode");
        }
    }
}
