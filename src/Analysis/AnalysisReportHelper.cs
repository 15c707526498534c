// Stand-in for the maker's analytics service, which this program can't reach: usage events become trace lines.
using System.Diagnostics;
using WeChatMultiFusion.Analysis.EnumEntity;

namespace WeChatMultiFusion.Analysis
{
    /// <summary>
    /// Usage events. The analytics service can't be reached from this program, so each event is
    /// written as one trace line with its name and values.
    /// </summary>
    public static class AnalysisReportHelper
    {
        public static void Report_DecodeWechat4xConfig(string wxId, bool isSuccess, string message)
        {
            Report("DecodeWechat4xConfig", wxId, isSuccess, message);
        }

        public static void Report_DragAddFile(string extension)
        {
            Report("DragAddFile", extension);
        }

        public static void Report_ClilkAddFile(string extension)
        {
            Report("ClickAddFile", extension);
        }

        public static void Report_ScriptManagement(string source, OperationManagement operation, string scriptType)
        {
            Report("ScriptManagement", source, operation, scriptType);
        }

        public static void Report_OpenVipPage(string source, string extra)
        {
            Report("OpenVipPage", source, extra);
        }

        private static void Report(string name, params object[] values)
        {
            Trace.WriteLine(name + ": " + string.Join(", ", values));
        }
    }
}
