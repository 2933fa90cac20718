using JalriRen.Services.Single.Common;
using System;
using System.IO;
using System.Threading;

namespace JalriRen.Services.Single.Communication
{
    /// <summary>
    /// Watches the launcher's action file and turns its text into events: "0" or "1" sets the key
    /// of the spider or the checker (as in Apps_MainViewModel's catalogue) and asks for an update,
    /// "{" asks to open the launcher.
    /// </summary>
    sealed class HostService : IHostService
    {
        const string _actionFilename = "action";

        readonly string _actionFilePath;

        FileSystemWatcher _watcher;
        Thread _thread;
        long _lastTicks;

        public HostService(IPathService pathService)
        {
            _actionFilePath = pathService.GetLauncherSettingPath(_actionFilename, true);
        }

        public void Start()
        {
            _thread = ThreadHelper.StartThread(ThreadFunction, true);
        }

        public event Action UpdateRequested;

        public event Action OpenLauncherRequested;

        void OnChanged(object sender, FileSystemEventArgs args)
        {
            var ticks = DateTime.Now.Ticks;
            // Drops events within 100 ms of the last handled one, since one write can raise
            // several Changed or Created events.
            if ((ticks - _lastTicks) / TimeSpan.TicksPerMillisecond <= 100) return;

            try
            {
                // Short pause so the writer can finish before the file is read.
                Thread.Sleep(25);
                ParseAction(File.ReadAllText(_actionFilePath));
            }
            catch (Exception) { return; } // File is busy: the writer's next event reads it

            // Updated only after a read, so a busy file does not start the 100 ms quiet window.
            _lastTicks = ticks;
        }

        void ParseAction(string data)
        {
            var hasRequest = !string.IsNullOrEmpty(data);
            if (!hasRequest) return;

            // Matches are exact and case-sensitive; any other text, including surrounding
            // whitespace, is ignored.
            var isSpider = data.Equals("0");
            var isChecker = data.Equals("1");
            var isLauncher = data.Equals("{");

            if (isSpider)
            {
                RequestProgram(Guid.Parse(Config.ArgsParserGuid));
                return;
            }

            if (isChecker)
            {
                RequestProgram(Guid.Parse(Config.ArgsAnalyzeGuid));
                return;
            }

            if (!isLauncher) return;

            RequestOpenLauncher();
        }

        void RequestProgram(Guid guid)
        {
            // The key is set before UpdateRequested fires so handlers see the new value.
            Setting.Session.ProgramKey = guid;
            RequestUpdate();
        }

        void RequestOpenLauncher()
        {
            OpenLauncherRequested?.Invoke();
        }

        void RequestUpdate()
        {
            UpdateRequested?.Invoke();
        }

        void ThreadFunction()
        {
            try
            {
                _watcher = new FileSystemWatcher(Path.GetDirectoryName(_actionFilePath))
                {
                    NotifyFilter = NotifyFilters.CreationTime | NotifyFilters.LastWrite
                };

                // The wildcard also matches other names containing "action" in that folder.
                _watcher.Filter = "*action*";
                _watcher.Changed += OnChanged;
                _watcher.Created += OnChanged;
                _watcher.EnableRaisingEvents = true;
            }
            catch (Exception) { }
        }
    }
}
