/*
 * Holds one output item: identifiers, names, captions, balance, period and item types, order,
 * amount, report type and an extension flag. Three constructors fill it from another XbrlInfo,
 * from a DskInfo or from a NormalizedSSInfo, each with its own defaults and its own rules for
 * IsExtend and the types. DataExtentions adds helpers that map a Lineage to a report type through
 * its thousands digit. It also adds double arithmetic routed through decimal, including steps
 * sized by a value's last decimal place.
 */
using System;

namespace Evnevo.FRInfoProcessor.Data
{
    internal class XbrlInfo
    {
        public Guid GID;
        public string UniqueName { get; set; }
        public string ParentUniqueName { get; set; }
        public string XbrlUniqueName { get; set; }
        public string XbrlParentUniqueName { get; set; }
        public Guid XbrlParentGID { get; set; }
        public string Caption { get; set; }
        public string ClassCaption { get; set; }
        public int Balance { get; set; }
        public int ItemType { get; set; }
        public int PeriodType { get; set; }
        public double Order { get; set; }
        public bool Abst { get; set; }
        public decimal Amount { get; set; }
        public int ReportType { get; set; }
        public bool IsExtend { get; set; }
        public int NssiSubType { get; set; } = (int)DeSSSubType.Unknown;
        public int Lineage { get; set; }
        public int OrderType { get; set; } = (int)DeOrderType.Unknown;

        /// <summary>
        /// The copy keeps the source GID, so both objects share one identity. A null source yields
        /// an empty GID, null strings and zero or Unknown values.
        /// </summary>
        public XbrlInfo(XbrlInfo src)
        {
            this.GID = src?.GID ?? Guid.Empty;
            this.UniqueName = src?.UniqueName;
            this.ParentUniqueName = src?.ParentUniqueName;
            this.XbrlUniqueName = src?.XbrlUniqueName;
            this.XbrlParentUniqueName = src?.XbrlParentUniqueName;
            this.XbrlParentGID = src?.XbrlParentGID ?? Guid.Empty;
            this.Caption = src?.Caption;
            this.ClassCaption = src?.ClassCaption;
            this.Balance = src?.Balance ?? 0;
            this.ItemType = src?.ItemType ?? 0;
            this.PeriodType = src?.PeriodType ?? 0;
            this.Order = src?.Order ?? 0.0d;
            this.Abst = src?.Abst ?? false;
            this.Amount = src?.Amount ?? 0.0m;
            this.ReportType = src?.ReportType ?? 0;
            this.IsExtend = src?.IsExtend ?? false;
            this.NssiSubType = src?.NssiSubType ?? (int)DeSSSubType.Unknown;
            this.Lineage = src?.Lineage ?? 0;
            this.OrderType = src?.OrderType ?? (int)DeOrderType.Unknown;
        }

        public XbrlInfo(DskInfo src)
        {
            // Each call makes a new GID. The Xbrl names and parent GID start empty, order and
            // amount start at zero, and Abst follows from a String item type.
            this.GID = Guid.NewGuid();
            this.UniqueName = src?.UniqueName;
            this.ParentUniqueName = src?.ParentUniqueName;
            this.XbrlUniqueName = string.Empty;
            this.XbrlParentUniqueName = string.Empty;
            this.XbrlParentGID = Guid.Empty;
            this.Caption = src?.Caption;
            this.ClassCaption = src?.ClassCaption;
            this.Balance = src?.Balance ?? 0;
            this.ItemType = src?.ItemType ?? 0;
            this.PeriodType = src?.PeriodType ?? 0;
            this.Order = 0.0d;
            this.Abst = ItemType == (int)DeItemType.String;
            this.Amount = 0.0m;
            // With a null source ReportType is Unknown; otherwise it comes from the source's
            // Lineage.
            this.ReportType = src != null ? (int)src.LineageToReportType() : (int)DeReportType.Unknown;
            this.IsExtend = false;
            this.NssiSubType = (int)DeSSSubType.Unknown;
            this.Lineage = src?.Lineage ?? 0;

            // With a null source both comparisons are false, so the item is not extended.
            // MasterCode 0 gives extended; 12 with UniqueName "SrAcc_X" gives extended; 12 with
            // any other name does not.
            if (src?.MasterCode <= 0 || (0 < src?.MasterCode && this.UniqueName.StartsWith("SrAcc_")))
            {
                this.IsExtend = true;
            }
            this.OrderType = (int)DeOrderType.Unknown;
        }

        public XbrlInfo(NormalizedSSInfo src)
        {
            // Built for SS rows. Caption takes the row's XbrlCaption rather than BaseCaption, and
            // the amount and IsExtend carry over.
            this.GID = Guid.NewGuid();
            this.UniqueName = src?.BaseUniqueName;
            this.ParentUniqueName = src?.BaseParentUniqueName;
            this.XbrlUniqueName = string.Empty;
            this.XbrlParentUniqueName = string.Empty;
            this.XbrlParentGID = Guid.Empty;
            this.Caption = src?.XbrlCaption;
            this.ClassCaption = string.Empty;
            this.Balance = (int)DeBalance.None;
            // Opening and closing balances and the standard net income row get the credit balance;
            // other rows stay at None.
            if (src?.SubType == DeSSSubType.ZenkiAmount || 
                src?.SubType == DeSSSubType.KimatsuAmount ||
                (Caption.EqualsWOS("当期純利益") && !(UniqueName.StartsWith("SrAcc"))))
            {
                this.Balance = (int)DeBalance.Credit;
            }
            this.PeriodType = (int)DePeriodType.Instant;
            // Change rows are Duration items; all other rows are Instant items.
            if (src?.SubType == DeSSSubType.HendoTitle || src?.SubType == DeSSSubType.HendoAmount || src?.SubType == DeSSSubType.HendoTotal)
            {
                this.PeriodType = (int)DePeriodType.Duration;
            }
            this.Order = 0.0d;
            this.ItemType = (int)DeItemType.Money;
            // Change titles and normal heading rows are abstract String items; rows with amounts
            // are Money items.
            if (src?.SubType == DeSSSubType.HendoTitle || src?.SubType == DeSSSubType.Title)
            {
                this.ItemType = (int)DeItemType.String;
            }
            // Abst is true only for HendoTitle and Title rows, since only those get the String
            // type.
            this.Abst = ItemType == (int)DeItemType.String;
            this.Amount = src?.Amount ?? 0.0m;
            this.ReportType = (int)DeReportType.SS;
            this.IsExtend = src?.IsExtend ?? false;
            this.NssiSubType = (int)(src?.SubType ?? DeSSSubType.Unknown);
            // Lineage 4000 gives SS through ToReportType, the same report type set above.
            this.Lineage = 4000;
            this.OrderType = (int)DeOrderType.Unknown;
        }
    }
}

namespace Evnevo.FRInfoProcessor.Data
{
    internal static class DataExtentions
    {
        /// <summary>
        /// Lineage ⇒ ReportType
        /// </summary>
        /// <param name="self"></param>
        /// <returns></returns>
        private static DeReportType ToReportType(this int self)
        {
            // Uses the thousands digit when it is 1 to 4: 4000 gives 4 and 2500 gives 2, while
            // 999, 5000 and negative values give Unknown.
            if (0 < self / 1000 && self / 1000 < 5)
            {
                return (DeReportType)(self / 1000);
            }
            return DeReportType.Unknown;
        }

        /// <summary>
        /// 拡張子だけバリエーションを持たせる
        /// </summary>
        /// <param name="self"></param>
        /// <param name="mode">0:IncrementEx, 1:DecrementEx, 2:EnableDigitOne, 3:IncrementPlusDigit</param>
        /// <returns></returns>
        private static double ExCalc(this double self, int mode)
        {
            // Counts decimal places in the value's text after trailing zeros are removed; text
            // with no "." takes the whole-number branch. For 3, mode 0 gives 4, mode 1 gives 2,
            // mode 2 gives 0.1 and mode 3 gives 3.1. For 1.25 (two places), mode 0 gives 1.26,
            // mode 1 gives 1.24, mode 2 gives roughly 0.001 computed in double, and mode 3 gives
            // 1.251. Sums and differences are done in decimal, which avoids double rounding
            // residue.
            var a = Convert.ToDecimal(self);
            double b = self;
            var val = self.ToString().TrimEnd('0');
            int i = val.IndexOf('.');
            if (i == -1)
            {
                //整数
                switch (mode)
                {
                    case 1:
                        b = Math.Truncate(self) - 1;
                        break;
                    case 2:
                        b = 0.1; //正の最小値
                        break;
                    case 3:
                        b = Math.Truncate(self) + 0.1;
                        break;
                    default:
                        b = Math.Truncate(self) + 1;
                        break;
                }
            }
            else
            {
                //小数
                var digit = val.Substring(i + 1).Length;
                switch (mode)
                {
                    case 1:
                        b = Convert.ToDouble(a - Convert.ToDecimal(Math.Pow(0.1, digit)));
                        break;
                    case 2:
                        b = Math.Pow(0.1, digit + 1);
                        break;
                    case 3:
                        b = Convert.ToDouble(a + Convert.ToDecimal(Math.Pow(0.1, digit + 1)));
                        break;
                    default:
                        b = Convert.ToDouble(a + Convert.ToDecimal(Math.Pow(0.1, digit)));
                        break;
                }
            }
            return b;
        }

        /// <summary>
        /// 拡張子だけバリエーションを持たせる
        /// </summary>
        /// <param name="self"></param>
        /// <returns></returns>
        public static double IncrementEx(this double self)
        {
            return self.ExCalc(0);
        }

        /// <summary>
        /// 拡張子だけバリエーションを持たせる
        /// </summary>
        /// <param name="self"></param>
        /// <returns></returns>
        public static double DecrementEx(this double self)
        {
            return self.ExCalc(1);
        }

        /// <summary>
        /// 拡張子だけバリエーションを持たせる
        /// </summary>
        /// <param name="self"></param>
        /// <returns></returns>
        public static double EnableDigitOne(this double self)
        {
            return self.ExCalc(2);
        }

        /// <summary>
        /// 拡張子だけバリエーションを持たせる
        /// </summary>
        /// <param name="self"></param>
        /// <returns></returns>
        public static double IncrementPlusDigit(this double self)
        {
            // Adds one place finer than the input has: 2 gives 2.1 and 2.5 gives 2.51.
            return self.ExCalc(3);
        }

        /// <summary>
        /// 差分を検出して拡張させない
        /// </summary>
        /// <param name="self"></param>
        /// <param name="pare"></param>
        /// <returns></returns>
        public static double IncrementPlusDigitConsiderMargin(this double self,double pare)
        {
            // Adds a step one place finer than the gap to pare. For self 1.2 and pare 1.5, the gap
            // is 0.3, the step is 0.01 and the result is 1.21. Equal values give a gap of 0, a
            // step of 0.1 and 1.3.
            var a = Convert.ToDecimal(self);
            var b = Convert.ToDecimal(Convert.ToDouble(Math.Abs(a - Convert.ToDecimal(pare))).EnableDigitOne());
            return Convert.ToDouble(a + b);
        }

        public static double AddOverDecimal(this double self, double pare)
        {
            // Converts both values to decimal first, so 0.1 plus 0.2 gives 0.3 with no residue.
            // Values outside the decimal range, or NaN, make the conversion throw.
            return Convert.ToDouble(Convert.ToDecimal(self) + Convert.ToDecimal(pare));
        }

        public static double SubOverDecimal(this double self, double pare)
        {
            return Convert.ToDouble(Convert.ToDecimal(self) - Convert.ToDecimal(pare));
        }

        public static double MulOverDecimal(this double self, double pare)
        {
            return Convert.ToDouble(Convert.ToDecimal(self) * Convert.ToDecimal(pare));
        }

        public static int GetAfterDecimalPointDigit(this double self)
        {
            // 1.25 gives 2; whole numbers and 0 give 0.
            if (0 == self)
            {
                return 0;
            }
            var s = self.ToString().TrimEnd('0');
            var p = s.IndexOf('.');
            if (-1 != p)
            {
                return s.Substring(p + 1).Length;
            }
            return 0;
        }

        public static int GetDigit(this int self)
        {
            // Counts the decimal digits of the absolute value: -123 gives 3, and zero gives 0
            // rather than 1.
            if (0 == self)
            {
                return 0;
            }
            return (0 > self ? -1 * self : self).ToString().Length;
        }

        public static double ToDoubleOrder(this int self)
        {
            // Maps an integer order to a fraction: 12345 gives 1.2345.
            return self / 10000.0d;
        }

        public static DeReportType LineageToReportType(this DskInfo self)
        {
            // The three overloads share ToReportType, so DskInfo, MasterInfo and XbrlInfo all map
            // Lineage the same way.
            return self.Lineage.ToReportType();
        }

        public static DeReportType LineageToReportType(this MasterInfo self)
        {
            return self.Lineage.ToReportType();
        }

        public static DeReportType LineageToReportType(this XbrlInfo self)
        {
            return self.Lineage.ToReportType();
        }
    }
}
