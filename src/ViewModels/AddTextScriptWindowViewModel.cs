using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using System.Collections.ObjectModel;
using System.Linq;
using WeChatMultiFusion.Analysis;
using WeChatMultiFusion.Analysis.EnumEntity;
using WeChatMultiFusion.Enums;
using WeChatMultiFusion.Helper;
using WeChatMultiFusion.Models;
using WeChatMultiFusion.MessagerHandles;
using WeChatMultiFusion.Views;

namespace WeChatMultiFusion.ViewModels
{
    public partial class AddTextScriptWindowViewModel:ObservableRecipient
    {
        private AddTextScriptWindow? window;
        [ObservableProperty]
        private string? title;
        [ObservableProperty]
        private string? content;
        [ObservableProperty]
        private ObservableCollection<Cate>? textScripts;
        [ObservableProperty]
        private Cate? selectTextScript;
        /// <summary>
        /// A value of -1 appends a new entry. Any other value replaces the entry at that index in
        /// the selected category's Msgs, so it must be in range or the indexer throws.
        /// </summary>
        [ObservableProperty]
        private int selectTextScriptIndex = -1;
        [RelayCommand]
        private void Loaded(AddTextScriptWindow window)
        {
            this.window = window;
        }
        [RelayCommand]
        private void AddCate()
        {
            System.Diagnostics.Debug.Assert(TextScripts is not null);
            AddCategoriesWindow addCategoriesWindow = new AddCategoriesWindow(TextScripts);
            if (addCategoriesWindow.ShowDialog().Value)
            {
                SelectTextScript = TextScripts.LastOrDefault();
            }
        }
        [RelayCommand]
        private void Save()
        {
            if (SelectTextScript is null)
            {
                ScriptTipWindow window = new ScriptTipWindow(LanguageHelper.Instance.GetValue("L_ChoiceCategoryTip"));
                window.ShowDialog();
                return;
            }

            // Both fields must be non-empty, though whitespace-only text still passes.
            if (string.IsNullOrEmpty(Title) || string.IsNullOrEmpty(Content))
            {
                ScriptTipWindow window = new ScriptTipWindow(LanguageHelper.Instance.GetValue("L_TitleEmptyTip"));
                window.ShowDialog();
                return;
            }
            if(SelectTextScript.Msgs is null)
            {
                SelectTextScript.Msgs = new ObservableCollection<SendMessageData>();
            }
            if(SelectTextScriptIndex == -1)
            {
                SelectTextScript.Msgs.Add(new SendMessageData
                {
                    Title = Title,
                    Content = Content
                });
            }
            else
            {
                // A new object is stored rather than editing the old one, so the collection raises
                // a Replace change for that slot.
                SelectTextScript.Msgs[SelectTextScriptIndex] = new SendMessageData
                {
                    Title = Title,
                    Content= Content,
                };
            }
            // This is reported as AddScript even when an existing entry is replaced.
            AnalysisReportHelper.Report_ScriptManagement("AddTextScript",OperationManagement.AddScript,"Text");
            WeakReferenceMessenger.Default.Send(new SaveScriptEvent());
            window!.Close();
        }
    }
}
