/*
 * Immutable folder and file name pair the settings classes hand to the settings service to load or
 * save a group.
 */
using JalriRen.Consts;

namespace JalriRen.Models.Single.Settings
{
	internal struct PathInfo
	{
		private readonly string _folder;
		private readonly string _fileName;

		public PathInfo(string folder, string fileName)
		{
			_folder = folder;
			_fileName = fileName;
		}

		public string Folder
		{
			get { return _folder; }
		}

		public string FileName
		{
			get { return _fileName; }
		}
	}
}
