/*
 * Holds per-run values in memory only; nothing in this class loads, saves or validates them.
 */
using System;
using JalriRen;
using JalriRen.Consts;

namespace JalriRen.Models.Single.Settings
{
	internal sealed class SessionSettings
	{
        /// <summary>
        /// Until set, UserId is 0, ProgramKey is Guid.Empty, strings are null and flags are false.
        /// </summary>
        private int _userId;

        private Guid _programKey;

        private string _args;

        private bool _launcherIsBeta;

        private bool _startupByWindows;

        private bool _startMinimized;

        private string _appSettingsFolder;

        /// <summary>
        /// Starts at zero and changes only through its setter; this class never increments it.
        /// </summary>
        private int _connectionErrorsCount;

        /// <summary>
        /// Created once by the field initializer when the object is built; with no setter, it stays
        /// the same for the object's whole lifetime, unlike every other value here.
        /// </summary>
        private readonly string _ga4_SessionId = JalriRen._modules.AppAnalytics.GA4_AppHelper.CreateSessionId();
        
        public int UserId
	    {
	        get { return _userId; }
	        set { _userId = value; }
	    }
	    public Guid ProgramKey
	    {
	        get { return _programKey; }
	        set { _programKey = value; }
	    }
	    public string Args
	    {
	        get { return _args; }
	        set { _args = value; }
	    }
	    public bool LauncherIsBeta
	    {
	        get { return _launcherIsBeta; }
	        set { _launcherIsBeta = value; }
	    }
	    public bool StartupByWindows
	    {
	        get { return _startupByWindows; }
	        set { _startupByWindows = value; }
	    }
	    public bool StartMinimized
	    {
	        get { return _startMinimized; }
	        set { _startMinimized = value; }
	    }

	    public string AppSettingsFolder
	    {
	        get { return _appSettingsFolder; }
	        set { _appSettingsFolder = value; }
	    }

	    public int ConnectionErrorsCount
	    {
	        get { return _connectionErrorsCount; }
	        set { _connectionErrorsCount = value; }
	    }

	    public string GA4_SessionId
		{
			get { return _ga4_SessionId; }
		}
	}
}
