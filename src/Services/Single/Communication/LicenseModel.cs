/*
 * Holds a user id, license type, key and error text as plain read-write properties, each backed by
 * its own field, with no checks or other logic.
 */
using System;

namespace JalriRen.Services.Single.Communication
{
	sealed class LicenseModel
	{
		int _userId;
		string _licenseType;
		string _key;
		string _error;

		public int UserId
		{
			get { return _userId; }
			set { _userId = value; }
		}

		public string LicenseType
		{
			get { return _licenseType; }
			set { _licenseType = value; }
		}

		public string Key
		{
			get { return _key; }
			set { _key = value; }
		}

		public string Error
		{
			get { return _error; }
			set { _error = value; }
		}
	}
}
