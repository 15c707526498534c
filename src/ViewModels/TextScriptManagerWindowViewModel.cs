using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using System.Collections.ObjectModel;
using WeChatMultiFusion.Analysis;
using WeChatMultiFusion.Analysis.EnumEntity;
using WeChatMultiFusion.Helper;
using WeChatMultiFusion.Models;
using WeChatMultiFusion.MessagerHandles;
using WeChatMultiFusion.Views;
using CommunityToolkit.Mvvm.Messaging;
using System.Windows;

namespace WeChatMultiFusion.ViewModels
{
    public partial class TextScriptManagerWindowViewModel : ObservableRecipient
    {
        [ObservableProperty]
        private ObservableCollection<Cate> textScripts;

        [ObservableProperty]
        private Cate selectTextScript;

        [ObservableProperty]
        private SendMessageData selectSendMessageData;

        [ObservableProperty]
        private int selectSendMessageDataIndex;
        //构造方法
        public TextScriptManagerWindowViewModel()
        {
        }

        [RelayCommand]
        void AddCate()
        {
            // The dialog gets the shared category collection itself, and ShowDialog blocks until
            // it closes.
            AddCategoriesWindow addCategories = new AddCategoriesWindow(TextScripts);
            addCategories.ShowDialog();
        }

        [RelayCommand]
        void AddTo()
        {
            // With no script selected, a tip is shown instead of opening the editor.
            if (SelectSendMessageData == null)
            {
                var str = LanguageHelper.Instance.GetValue("L_ReminderTip1"); ;
                ScriptTipWindow win = new ScriptTipWindow(str);
                win.ShowDialog();
            }
            else
            {
                AddTextScriptWindow textScriptWindow = new AddTextScriptWindow(TextScripts, SelectTextScript, SelectSendMessageData);
                textScriptWindow.ShowDialog();
            }
        }

        [RelayCommand]
        void EditTextScript()
        {
            if (SelectSendMessageData == null)
            {
                var str = LanguageHelper.Instance.GetValue("L_ReminderTip2"); ;
                ScriptTipWindow win = new ScriptTipWindow(str);
                win.ShowDialog();
            }
            else
            {
                // Unlike AddTo, this also passes the selected index; the index is only meaningful
                // while SelectSendMessageData is set.
                AddTextScriptWindow textScriptWindow = new AddTextScriptWindow(TextScripts, SelectTextScript, SelectSendMessageData, SelectSendMessageDataIndex);
                textScriptWindow.ShowDialog();
            }

        }

        [RelayCommand]
        void AddTextScript(Cate cate)
        {
            AddTextScriptWindow textScriptWindow = new AddTextScriptWindow(TextScripts, cate);
            textScriptWindow.ShowDialog();
        }

        [RelayCommand]
        void DeleteCate(Cate cate)
        {
            // A null category does nothing: no report, no removal and no save.
            if (cate != null)
            {
                AnalysisReportHelper.Report_ScriptManagement("话术管理", OperationManagement.DeleteCategories, "Text");
                TextScripts.Remove(cate);
                WeakReferenceMessenger.Default.Send(new SaveScriptEvent());
            }
        }

        [RelayCommand]
        void DeleteTextScript(SendMessageData sendMessageData)
        {
            if (sendMessageData != null)
            {
                AnalysisReportHelper.Report_ScriptManagement("话术管理", OperationManagement.DeleteScript, "Text");
                // Removes from the currently selected category, so SelectTextScript must be the
                // category holding the item; a null selection throws here.
                SelectTextScript.Msgs.Remove(sendMessageData);
                // Sent only after the removal so the save handler sees the list without the
                // deleted script.
                WeakReferenceMessenger.Default.Send(new SaveScriptEvent());
            }
        }
    }
}
