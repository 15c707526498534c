using System.Collections.ObjectModel;
using System.IO;
using CommunityToolkit.Mvvm.Messaging;
using Newtonsoft.Json;
using WeChatMultiFusion.Models;

namespace WeChatMultiFusion.MessagerHandles
{
    /// <summary>
    /// Keeps the text scripts and the file scripts, each as a Script in a JSON file in the given
    /// folder, and writes both back on every SaveScriptEvent.
    /// </summary>
    public class ScriptStore : IRecipient<SaveScriptEvent>
    {
        private readonly string _folder;

        public ScriptStore(string folder)
        {
            _folder = folder;
            TextScript = Load("TextScript.json");
            FileScript = Load("FileScript.json");
        }

        /// <summary>
        /// 文本话术
        /// </summary>
        public Script TextScript { get; }

        /// <summary>
        /// 文件话术
        /// </summary>
        public Script FileScript { get; }

        public void Receive(SaveScriptEvent message)
        {
            Directory.CreateDirectory(_folder);
            File.WriteAllText(Path.Combine(_folder, "TextScript.json"), JsonConvert.SerializeObject(TextScript, Formatting.Indented));
            File.WriteAllText(Path.Combine(_folder, "FileScript.json"), JsonConvert.SerializeObject(FileScript, Formatting.Indented));
        }

        /// <summary>
        /// A missing file gives a Script with no categories.
        /// </summary>
        private Script Load(string fileName)
        {
            string path = Path.Combine(_folder, fileName);
            Script script = File.Exists(path) ? JsonConvert.DeserializeObject<Script>(File.ReadAllText(path)) : null;
            script ??= new Script();
            script.Cates ??= new ObservableCollection<Cate>();
            return script;
        }
    }
}
