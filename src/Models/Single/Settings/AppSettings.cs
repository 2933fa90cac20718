/*
 * Keeps five groups of application settings, each loaded and saved through an ISettingsService at
 * a PathInfo whose file name is the group's type name. Windows, Auth, Update and Resent sit in the
 * service's user subfolder with the folder name from the constructor appended; Instance sits in
 * the service's common user folder. Each property stays null until its Load method runs, so Load
 * must come before the matching Save or Apply edit. ApplyResent and ApplyInstance do load, edit
 * and save in one call, so their changes reach storage at once.
 */
using System;
using System.IO;
using JalriRen.Models.Single.Settings.App;
using JalriRen.Services.Single.Settings;

namespace JalriRen.Models.Single.Settings
{
	internal sealed class AppSettings
	{
		/// <summary>
		/// Appended under the folder the service returns, so every group except Instance lives in
		/// the service's folder plus this name.
		/// </summary>
		private readonly string _folderName;
		private readonly ISettingsService _service;

		public AppSettings(string folderName, ISettingsService service)
		{
			_folderName = folderName;
			_service = service;
		}

		public WindowsSettings Windows { get; private set; }
		public AuthSettings Auth { get; private set; }
		public UpdateSettings Update { get; private set; }
		public ResentSettings Resent { get; private set; }
		public InstanceSettings Instance { get; private set; }

		public void LoadWindows()
		{
			Windows = _service.Load<WindowsSettings>(GetWindowsPathInfo());
		}

		public void SaveWindows()
		{
			_service.Save(Windows, GetWindowsPathInfo());
		}

		public void LoadAuth()
		{
			Auth = _service.Load<AuthSettings>(GetAuthPathInfo());
		}

		public void SaveAuth()
		{
			_service.Save(Auth, GetAuthPathInfo());
		}

		public void LoadUpdate()
		{
			Update = _service.Load<UpdateSettings>(GetUpdatePathInfo());
		}

		public void SaveUpdate()
		{
			_service.Save(Update, GetUpdatePathInfo());
		}

		public void LoadResent()
		{
			Resent = _service.Load<ResentSettings>(GetResentPathInfo());
		}

		public void SaveResent()
		{
			_service.Save(Resent, GetResentPathInfo());
		}

		/// <summary>
		/// Edits Resent as stored, not as held in memory.
		/// </summary>
		public void ApplyResent(Action<ResentSettings> func)
		{
			// A null callback throws OperationCanceledException, with the parameter name as its
			// message, before anything is loaded.
			if (func == null)
				throw new OperationCanceledException(nameof(func));

			// Reloading first replaces the Resent object, so edits made to it since the last load
			// are dropped before the callback runs.
			LoadResent();
			func(Resent);
			SaveResent();
		}

		public void LoadInstance()
		{
			Instance = _service.Load<InstanceSettings>(GetInstancePathInfo());
		}

		public void SaveInstance()
		{
			_service.Save(Instance, GetInstancePathInfo());
		}

		public void ApplyInstance(Action<InstanceSettings> func)
		{
			if (func == null)
				throw new OperationCanceledException(nameof(func));

			// Same reload, edit and save order as ApplyResent, so the callback always sees the
			// stored Instance.
			LoadInstance();
			func(Instance);
			SaveInstance();
		}

		/// <summary>
		/// Saves the groups that are changed in memory; Resent and Instance are saved by their
		/// Apply methods at once.
		/// </summary>
		public void Save()
		{
			SaveWindows();
			SaveAuth();
			SaveUpdate();
		}

		/// <summary>
		/// Saves before the program exits, e.g. for a launcher update.
		/// </summary>
		public void Close()
		{
			Save();
		}

		private PathInfo GetWindowsPathInfo()
		{
			return new PathInfo(this.GetUserFolder(isSubfolder: true), nameof(WindowsSettings));
		}

		private PathInfo GetAuthPathInfo()
		{
			return new PathInfo(this.GetUserFolder(isSubfolder: true), nameof(AuthSettings));
		}

		private PathInfo GetUpdatePathInfo()
		{
			return new PathInfo(this.GetUserFolder(isSubfolder: true), nameof(UpdateSettings));
		}

		private PathInfo GetResentPathInfo()
		{
			return new PathInfo(this.GetUserFolder(isSubfolder: true), nameof(ResentSettings));
		}

		private PathInfo GetInstancePathInfo()
		{
			// Unlike the other groups, no folder name is appended, so every AppSettings built on
			// the same service shares this file.
			return new PathInfo(_service.GetCommonUserFolder(), nameof(InstanceSettings));
		}

		private string GetUserFolder(bool isSubfolder)
		{
			// Path.Combine puts _folderName inside the folder the service chooses for the given
			// isSubfolder flag.
			return Path.Combine(_service.GetUserFolder(isSubfolder), _folderName);
		}
	}
}
