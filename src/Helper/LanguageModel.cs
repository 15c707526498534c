/*
 * Holds one language entry, and CompareTo orders entries by FieldName using culture-sensitive
 * string comparison, so sorting arranges them by field name.
 */
using System;

namespace WeChatMultiFusion.Helper
{
    public class LanguageModel :IComparable<LanguageModel>
    {
        public int Val { get; set; } = -1;

        public string FieldName { get; set; } = string.Empty;

        public string DisplayName { get; set; } = string.Empty;

        public string RegionCode { get; set; } = string.Empty;

        public int CompareTo(LanguageModel compareModel)
        {
            return FieldName.CompareTo(compareModel.FieldName);
        }
    }
}
