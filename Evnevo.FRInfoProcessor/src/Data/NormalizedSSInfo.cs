/*
 * Models one row of an SS layout together with the caption it is written out under. A row is
 * either blank, a copy of another row, or parsed from a comma-separated record. Parsing also picks
 * XbrlCaption: a fixed caption chosen by SubType, a fixed caption for certain Title rows chosen by
 * unique name, and otherwise BaseCaption. NormalizedXbrlCaption can later replace that caption
 * with another name. CompareAmount matches the row to an XbrlInfo by unique name and can set
 * IsExtend on both objects.
 */
using System;
using System.Linq;
using Evnevo.FRInfoProcessor.Log;

namespace Evnevo.FRInfoProcessor.Data
{
    internal class NormalizedSSInfo
    {
        public string BaseCaption { get; set; }
        public string BaseUniqueName { get; set; }
        public string BaseParentUniqueName { get; set; }
        public int BaseItemIndex { get; set; }
        public string XbrlCaption { get; set; }
        public bool IsExtend { get; set; }
        public bool IsFixed { get; set; }
        public decimal Amount { get; set; }
        public DeSSType Type { get; set; }
        public DeSSSubType SubType { get; set; }

        /// <summary>
        /// Blank row with empty strings, index -1 and Unknown types; the copy constructor falls
        /// back to the same non-string values for a null source.
        /// </summary>
        public NormalizedSSInfo()
        {
            BaseCaption = string.Empty;
            BaseUniqueName = string.Empty;
            BaseParentUniqueName = string.Empty;
            BaseItemIndex = -1;
            XbrlCaption = string.Empty;
            IsExtend = false;
            IsFixed = false;
            Amount = 0.0m;
            Type = DeSSType.Unknown;
            SubType = DeSSSubType.Unknown;
        }

        public NormalizedSSInfo(NormalizedSSInfo src)
        {
            // With a null source the strings become null, not empty as in the blank constructor.
            this.BaseCaption = src?.BaseCaption;
            this.BaseUniqueName = src?.BaseUniqueName;
            this.BaseParentUniqueName = src?.BaseParentUniqueName;
            this.BaseItemIndex = src?.BaseItemIndex ?? -1;
            this.XbrlCaption = src?.XbrlCaption;
            this.IsExtend = src?.IsExtend ?? false;
            this.IsFixed = src?.IsFixed ?? false;
            this.Amount = src?.Amount ?? 0.0m;
            this.Type = src?.Type ?? DeSSType.Unknown;
            this.SubType = src?.SubType ?? DeSSSubType.Unknown; 
        }

        /// <summary>
        /// Fields are read by position: caption, unique name, parent unique name, item index, fixed
        /// flag (1 means fixed), Type name and SubType name; fields after the seventh are ignored.
        /// Enum.Parse throws on a name that is not a member. With fewer than seven fields only the
        /// error is logged, and every property keeps its type default (null strings, index 0),
        /// because the blank constructor is not chained.
        /// </summary>
        public NormalizedSSInfo(string src)
        {
            var a = src.Split(',');
            if (a.Length >= 7)
            {
                BaseCaption = a[0];

                BaseUniqueName = a[1];
                BaseParentUniqueName = a[2];
                BaseItemIndex = a[3].ToInt();
                XbrlCaption = BaseCaption;
                // A unique name with the "SrAcc" prefix marks the row as extended from the start.
                IsExtend = BaseUniqueName.StartsWith("SrAcc");
                IsFixed = a[4].ToInt() == 1;
                Amount = 0.0m;
                Type = (DeSSType)Enum.Parse(typeof(DeSSType), a[5]);
                SubType = (DeSSSubType)Enum.Parse(typeof(DeSSSubType), a[6]);

                switch (SubType)
                {
                    case DeSSSubType.ZenkiAmount:
                        XbrlCaption = "当期首残高";
                        break;
                    case DeSSSubType.HendoTitle:
                        XbrlCaption = "当期変動額";
                        break;
                    case DeSSSubType.HendoTotal:
                        XbrlCaption = "当期変動額合計";
                        break;
                    case DeSSSubType.KimatsuAmount:
                        XbrlCaption = "当期末残高";
                        break;
                    default:
                        // For Title rows, four unique names get fixed captions, then a caption
                        // containing the marker text gets the longer fixed caption; any other
                        // Title keeps BaseCaption.
                        if (SubType == DeSSSubType.Title)
                        {
                            if (BaseUniqueName.EqualsWOS("jpfr-etax-t-cte_ReserveAbstract"))
                            {
                                XbrlCaption = "積立金";
                            }
                            else if (BaseUniqueName.EqualsWOS("jpfr-t-cte_TotalCapitalSurplusSSAbstract"))
                            {
                                XbrlCaption = "資本剰余金合計";
                            }
                            else if (BaseUniqueName.EqualsWOS("jpfr-t-cte_TotalRetainedEarningsSSAbstract"))
                            {
                                XbrlCaption = "利益剰余金合計";
                            }
                            else if (BaseUniqueName.EqualsWOS("jpfr-t-cte_TotalValuationAndTranslationAdjustmentsSSAbstract"))
                            {
                                XbrlCaption = "評価・換算差額等合計";
                            }
                            else if (BaseCaption.Contains("株主資本以外の項目"))
                            {
                                XbrlCaption = "株主資本以外の項目の当期変動額（純額）";
                            }
                        }
                        break;
                }
            }
            else
            {
                //エラー
                LogUty.ErrRet(FRICResultCode.ErrSequence);
            }
        }

        /// <summary>
        /// Rows flagged fixed never change. Otherwise a non-null name that differs from a non-empty
        /// BaseCaption replaces XbrlCaption and marks the row extended: BaseCaption "A" with name
        /// "B" gives XbrlCaption "B". A null name or an empty BaseCaption leaves the row unchanged.
        /// </summary>
        public void NormalizedXbrlCaption(string name)
        {
            //固定の科目は変更不要なのでスキップ
            if (this.IsFixed)
            {
                return;
            }

            if (BaseCaption?.Length > 0 && name?.Equals(BaseCaption) == false)
            {
                XbrlCaption = name;
                IsExtend = true;
            }
        }

        /// <summary>
        /// Returns true only when the unique names match. On a match, both sides are marked
        /// extended if the amounts differ or either side is already extended; 100 against 120 sets
        /// both flags. No match changes nothing.
        /// </summary>
        public bool CompareAmount(ref XbrlInfo pare)
        {
            bool isFound = false;

            if (this.BaseUniqueName.EqualsLow(pare.UniqueName))
            {
                isFound = true;
                if (this.Amount != pare.Amount || this.IsExtend || pare.IsExtend)
                {
                    this.IsExtend = true;
                    pare.IsExtend = true;
                }
            }

            return isFound;
        }
    }
}
