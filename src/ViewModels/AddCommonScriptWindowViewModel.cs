using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using Microsoft.Win32;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using WeChatMultiFusion.Analysis;
using WeChatMultiFusion.Enums;
using WeChatMultiFusion.Helper;
using WeChatMultiFusion.Models;
using WeChatMultiFusion.MessagerHandles;
using WeChatMultiFusion.Views;

namespace WeChatMultiFusion.ViewModels
{
    public partial class AddCommonScriptWindowViewModel:ObservableRecipient
    {
        /// <summary>
        /// Set by the Loaded command and closed by Save, so Save assumes Loaded has already run for
        /// this window.
        /// </summary>
        private AddCommonScriptWindow? window;
        [ObservableProperty]
        private ObservableCollection<Cate>? scripts;
        [ObservableProperty]
        private Cate? selectScript;
        [ObservableProperty]
        private FileType fileType;
        [ObservableProperty]
        private ObservableCollection<SendMessageData>? uploadScriptDatas = new ObservableCollection<SendMessageData>();

        [RelayCommand]
        private void Loaded(AddCommonScriptWindow window)
        {
            this.window = window;
            // Dropped files go through GetFileDropDownFile, which filters by the FileType selected
            // at the moment of the drop.
            new DropDownFileIgnoreAdminHelper<AddCommonScriptWindow>(window).AddDropDownFileHandler(window, GetFileDropDownFile);
        }
        [RelayCommand]
        private void AddCate()
        {
            System.Diagnostics.Debug.Assert(Scripts is not null);
            AddCategoriesWindow addCategoriesWindow = new AddCategoriesWindow(Scripts);
            if (addCategoriesWindow.ShowDialog().Value)
            {
                // Selects the last entry of the collection handed to the dialog, so a newly
                // appended category becomes the current one.
                SelectScript = Scripts.LastOrDefault();
            }
        }
        [RelayCommand]
        private void Delete(SendMessageData? data)
        {
            if(data is not null)
            {
                System.Diagnostics.Debug.Assert(UploadScriptDatas is not null);
                UploadScriptDatas.Remove(data);
                WeakReferenceMessenger.Default.Send(new SaveScriptEvent());
            }
        }
        [RelayCommand]
        private void Add()
        {
            OpenFile();
        }
        [RelayCommand]
        private void Save()
        {
            if (SelectScript is null)
            {
                ScriptTipWindow window = new ScriptTipWindow(LanguageHelper.Instance.GetValue("L_ChoiceCategoryTip"));
                window.ShowDialog();
                return;
            }
            if (UploadScriptDatas?.Count <= 0)
            {
                ScriptTipWindow window = new ScriptTipWindow(LanguageHelper.Instance.GetValue("L_ChoiceFileTip"));
                window.ShowDialog();
                return;
            }
            if (SelectScript.Msgs is null)
            {
                SelectScript.Msgs = new ObservableCollection<SendMessageData>();
            }

            // New objects carrying only Content are added, so the category never shares instances
            // with the pending list, and no Title is copied.
            foreach (var item in UploadScriptDatas)
            {
                SelectScript.Msgs.Add(new SendMessageData
                {
                    Content = item.Content,
                });
            }
            WeakReferenceMessenger.Default.Send(new SaveScriptEvent());
            window!.Close();
        }
        private void GetFileDropDownFile(object sender, DropDownEventArgs e)
        {
            string[] allowedAudioExts = { ".mp3", ".wav", ".wma", ".armr" };
            string[] allowedVideoExts = { ".mpg", ".mp4", ".rmvb", ".ts", ".mov", ".mxf", ".wmv", ".flv", ".mpeg", ".mkv" };
            // Every dropped path is reported, including ones the filter rejects. Audio and video
            // are matched only by lower-cased extension, without an existence check, while File
            // mode checks existence and accepts any extension. For example, "Clip.MP4" becomes
            // ".mp4" and passes in Video mode.
            var files = e.Files.Where(x =>
            {
                string extName = Path.GetExtension(x).ToLower();
                AnalysisReportHelper.Report_DragAddFile(extName);
                switch (FileType)
                {
                    case FileType.File:
                        return File.Exists(x);
                    case FileType.Audio:
                        return allowedAudioExts.Contains(extName);
                    case FileType.Video:
                        return allowedVideoExts.Contains(extName);
                    default:
                        return false;
                }
            })
.ToArray();


            if (files.Length == 0)
            {
                return;
            }

            UploadScript(files);
        }
        private void OpenFile()
        {
            OpenFileDialog openFileDialog = new OpenFileDialog
            {
                Title = "打开",
            };
            // With no default case, any other FileType leaves Filter empty, and the dialog then
            // lists all files.
            switch(FileType)
            {
                case FileType.File:
                    openFileDialog.Filter = "所有文件|*.*";

                    break;
                case FileType.Audio:
                    openFileDialog.Filter = "音频文件 (*.mp3;*.wav;*.wma;*.armr)|*.mp3;*.wav;*.wma;*.armr";
                    break;
                case FileType.Video:
                    openFileDialog.Filter = "视频文件 (*.mpg;*.mp4;*.rmvb;*.ts;*.mov;*.mxf;*.wmv;*.flv;*.mpeg;*.mkv)|*.mpg;*.mp4;*.rmvb;*.ts;*.mov;*.mxf;*.wmv;*.flv;*.mpeg;*.mkv";
                    break;
            }
            openFileDialog.Multiselect = true;
            openFileDialog.RestoreDirectory = true;
            if (openFileDialog.ShowDialog().Value)
            {
                //上传文件
                AnalysisReportHelper.Report_ClilkAddFile(Path.GetExtension(openFileDialog.FileName));
                UploadScript(openFileDialog.FileNames);
            }
        }
        /// <summary>
        /// Paths are appended as given with no duplicate check, so adding the same file twice
        /// yields two entries.
        /// </summary>
        private void UploadScript(string[] fileNames)
        {
            foreach (var item in fileNames)
            {
                UploadScriptDatas?.Add(new SendMessageData
                {
                    Content = item
                });
            }
        }
    }
}
