using System;
using System.IO;
using System.Runtime.CompilerServices;
using Xunit;

// The tests share static state (the messenger, AppManager, the edition), so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WeChatMultiFusion.Tests
{
    internal static class TestEnvironment
    {
        /// <summary>
        /// Points ApplicationData, and with it the program's data root, at a temporary folder.
        /// </summary>
        [ModuleInitializer]
        internal static void RedirectApplicationData()
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Directory.CreateTempSubdirectory("wcmf-").FullName);
        }

        internal static string NewFolder()
        {
            return Directory.CreateTempSubdirectory("wcmf-").FullName;
        }
    }
}
