namespace Evnevo.FRInfoProcessor.Data
{
    /// <summary>
    /// .itmファイルの取りうる情報を保持する定義オブジェクト
    /// </summary>
    internal class MasterInfo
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
        /// 項目タイプ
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
        /// Orderキー
        /// </summary>
        public double Order { get; set; }

        /// <summary>
        /// 抽象フラグ
        /// </summary>
        public int Abst { get; set; }

        /// <summary>
        /// オーダータイプ
        /// </summary>
        public int OrderType { get; set; }

        /// <summary>
        /// 一行を指定してインスタンス化
        /// </summary>
        /// <param name="src">一行</param>
        public MasterInfo(string src)
        {
            // Fields are tab-separated and read by fixed position.
            string[] buff = src.Split(
                new char[] {
                '\t'
                });

            // Lines with fewer than 16 fields are left unparsed, so numbers stay 0 and strings
            // stay null. Columns 12 to 14 are never read, but column 15 must exist.
            if (buff.Length < 16)
            {
                return;
            }

            this.MasterCode = buff[0].ToInt();
            this.UniqueName = buff[1];
            this.ParentUniqueName = buff[2];
            this.Caption = buff[3];
            this.ClassCaption = buff[4];
            // In these three code fields, text matching neither resource gives None.
            this.Balance = buff[5] == DataResources.BalanceDR ? (int)DeBalance.Debit
                : buff[5] == DataResources.BalanceCR ? (int)DeBalance.Credit : (int)DeBalance.None;
            this.ItemType = buff[6] == DataResources.TypeMoney ? (int)DeItemType.Money
                : buff[6] == DataResources.TypeString ? (int)DeItemType.String : (int)DeItemType.None;
            this.PeriodType = buff[7] == DataResources.PeriodTypeInstant ? (int)DePeriodType.Instant
                : buff[7] == DataResources.PeriodTypeDuration ? (int)DePeriodType.Duration : (int)DePeriodType.None;
            this.Depth = buff[8].ToInt();
            this.Lineage = buff[9].ToInt();
            this.Order = buff[10].ToInt().ToDoubleOrder();
            this.Abst = buff[11].ToInt();
            this.OrderType = buff[15].ToInt();
        }
    }
}
