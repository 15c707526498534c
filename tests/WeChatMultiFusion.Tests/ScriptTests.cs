using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using CommunityToolkit.Mvvm.Messaging;
using WeChatMultiFusion.MessagerHandles;
using WeChatMultiFusion.Models;
using WeChatMultiFusion.ViewModels;
using Xunit;

namespace WeChatMultiFusion.Tests
{
    /// <summary>
    /// The text-script manager over a store registered for SaveScriptEvent, as the start registers it.
    /// </summary>
    public class ScriptTests : IDisposable
    {
        private readonly string _folder = TestEnvironment.NewFolder();
        private readonly ScriptStore _store;
        private readonly TextScriptManagerWindowViewModel _viewModel;

        public ScriptTests()
        {
            File.WriteAllText(Path.Combine(_folder, "TextScript.json"),
                """{ "Cates": [ { "Group": "问候", "Msgs": [ { "Title": "早安", "Content": "早上好", "IsVisible": false }, { "Title": "晚安", "Content": "晚上好" } ] }, { "Group": "售后", "Msgs": [] } ] }""");
            _store = new ScriptStore(_folder);
            WeakReferenceMessenger.Default.Register<SaveScriptEvent>(_store);
            _viewModel = new TextScriptManagerWindowViewModel { TextScripts = _store.TextScript.Cates };
        }

        public void Dispose()
        {
            WeakReferenceMessenger.Default.UnregisterAll(_store);
        }

        [Fact]
        public void DeletingACategory_IsSavedToTheFile()
        {
            _viewModel.DeleteCateCommand.Execute(_store.TextScript.Cates[1]);

            Assert.Equal(new[] { "问候" }, Reload().Select(c => c.Group));
        }

        [Fact]
        public void DeletingAScript_IsSavedToTheFile()
        {
            Cate greetings = _store.TextScript.Cates[0];
            _viewModel.SelectTextScript = greetings;

            _viewModel.DeleteTextScriptCommand.Execute(greetings.Msgs[0]);

            Assert.Equal(new[] { "晚安" }, Reload()[0].Msgs.Select(m => m.Title));
        }

        [Fact]
        public void ALoadedMessage_IsVisible()
        {
            Assert.True(_store.TextScript.Cates[0].Msgs[0].IsVisible);
        }

        private ObservableCollection<Cate> Reload()
        {
            return new ScriptStore(_folder).TextScript.Cates;
        }
    }
}
