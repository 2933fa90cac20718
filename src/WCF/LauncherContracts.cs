using System;
using System.CodeDom.Compiler;
using System.Runtime.Serialization;

namespace JalriRen.WCF
{
	// Members are listed in wire order: without Order the serializer sorts them by ordinal name.
	[GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
	[DataContract(Name = "Auth", Namespace = "https://launcher-service.example")]
	internal sealed class Auth
	{
		[DataMember(EmitDefaultValue = false)]
		internal string hwid { get; set; }

		[DataMember(EmitDefaultValue = false)]
		internal string os { get; set; }

		[DataMember(EmitDefaultValue = false)]
		internal string request { get; set; }

		[DataMember(EmitDefaultValue = false)]
		internal string stamp { get; set; }

		[DataMember(EmitDefaultValue = false)]
		internal string version { get; set; }
	}

	[GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
	[DataContract(Name = "SessionData", Namespace = "https://launcher-service.example")]
	internal sealed class SessionData
	{
		[DataMember]
		internal DateTime dateEnd { get; set; }

		[DataMember]
		internal DateTime dateStart { get; set; }

		[DataMember(EmitDefaultValue = false)]
		internal string language { get; set; }

		[DataMember]
		internal int startCount { get; set; }

		[DataMember(EmitDefaultValue = false)]
		internal string target { get; set; }

		[DataMember(EmitDefaultValue = false)]
		internal string value { get; set; }

		[DataMember(EmitDefaultValue = false)]
		internal string version { get; set; }
	}

	[GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
	[DataContract(Name = "DeviceData", Namespace = "https://launcher-service.example")]
	internal sealed class DeviceData
	{
		[DataMember]
		internal short displayHeight { get; set; }

		[DataMember]
		internal short displayWidth { get; set; }

		[DataMember(EmitDefaultValue = false)]
		internal string dotnetVersions { get; set; }

		[DataMember(EmitDefaultValue = false)]
		internal string hash { get; set; }

		[DataMember(EmitDefaultValue = false)]
		internal string machineName { get; set; }

		[DataMember(EmitDefaultValue = false)]
		internal string memorySize { get; set; }

		[DataMember(EmitDefaultValue = false)]
		internal string os { get; set; }

		[DataMember(EmitDefaultValue = false)]
		internal string osArchitecture { get; set; }

		[DataMember(EmitDefaultValue = false)]
		internal string osName { get; set; }

		[DataMember(EmitDefaultValue = false)]
		internal string osServicePack { get; set; }

		[DataMember(EmitDefaultValue = false)]
		internal string osVersion { get; set; }

		[DataMember(EmitDefaultValue = false)]
		internal string processorFullname { get; set; }

		[DataMember(EmitDefaultValue = false)]
		internal string systemDiskAvailableFreeSpace { get; set; }

		[DataMember(EmitDefaultValue = false)]
		internal string systemDiskTotalSize { get; set; }
	}

	[GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
	[DataContract(Name = "ErrorData", Namespace = "https://launcher-service.example")]
	internal sealed class ErrorData
	{
		[DataMember(EmitDefaultValue = false)]
		internal string value { get; set; }
	}

	[GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
	[DataContract(Name = "ErrorMessage", Namespace = "https://launcher-service.example")]
	internal sealed class ErrorMessage
	{
		[DataMember(EmitDefaultValue = false)]
		internal string ErrorType { get; set; }
	}

	[GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
	[DataContract(Name = "Product", Namespace = "https://launcher-service.example")]
	internal sealed class Product
	{
		[DataMember]
		internal int daysLeft { get; set; }

		[DataMember(EmitDefaultValue = false)]
		internal string guid { get; set; }

		[DataMember]
		internal bool hadLicense { get; set; }

		[DataMember]
		internal bool hasLicense { get; set; }

		[DataMember]
		internal bool hasTrial { get; set; }

		[DataMember(EmitDefaultValue = false)]
		internal string lastVersion { get; set; }
	}

	[GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
	[DataContract(Name = "UserData", Namespace = "https://launcher-service.example")]
	internal sealed class UserData
	{
		[DataMember]
		internal bool isUserNorritro { get; set; }

		[DataMember(EmitDefaultValue = false)]
		internal string settingsFolder { get; set; }

		[DataMember(EmitDefaultValue = false)]
		internal string username { get; set; }
	}

	[GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
	[DataContract(Name = "AccountResult", Namespace = "https://launcher-service.example")]
	internal sealed class AccountResult
	{
		[DataMember(EmitDefaultValue = false)]
		internal ErrorMessage errorMessage { get; set; }

		[DataMember(EmitDefaultValue = false)]
		internal string response { get; set; }

		[DataMember(EmitDefaultValue = false)]
		internal UserData userData { get; set; }
	}

	[GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
	[DataContract(Name = "KeyResult", Namespace = "https://launcher-service.example")]
	internal sealed class KeyResult
	{
		[DataMember(EmitDefaultValue = false)]
		internal string key { get; set; }
	}

	[GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
	[DataContract(Name = "AppAnalyticsResult", Namespace = "https://launcher-service.example")]
	internal sealed class AppAnalyticsResult
	{
	}

	[GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
	[DataContract(Name = "DeviceDataResult", Namespace = "https://launcher-service.example")]
	internal sealed class DeviceDataResult
	{
		[DataMember(EmitDefaultValue = false)]
		internal ErrorMessage errorMessage { get; set; }

		[DataMember(EmitDefaultValue = false)]
		internal string response { get; set; }
	}

	[GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
	[DataContract(Name = "ErrorResult", Namespace = "https://launcher-service.example")]
	internal sealed class ErrorResult
	{
		[DataMember(EmitDefaultValue = false)]
		internal ErrorMessage errorMessage { get; set; }

		[DataMember(EmitDefaultValue = false)]
		internal string response { get; set; }
	}

	[GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
	[DataContract(Name = "LastVersionResult", Namespace = "https://launcher-service.example")]
	internal sealed class LastVersionResult
	{
		[DataMember(EmitDefaultValue = false)]
		internal ErrorMessage errorMessage { get; set; }

		[DataMember(EmitDefaultValue = false)]
		internal string version { get; set; }
	}

	[GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
	[DataContract(Name = "AuthenticateResult", Namespace = "https://launcher-service.example")]
	internal sealed class AuthenticateResult
	{
		[DataMember(EmitDefaultValue = false)]
		internal ErrorMessage errorMessage { get; set; }

		[DataMember(EmitDefaultValue = false)]
		internal string response { get; set; }

		[DataMember(EmitDefaultValue = false)]
		internal string stamp { get; set; }
	}

	[GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
	[DataContract(Name = "AuthoriseResult", Namespace = "https://launcher-service.example")]
	internal sealed class AuthoriseResult
	{
		[DataMember(EmitDefaultValue = false)]
		internal ErrorMessage errorMessage { get; set; }

		[DataMember(EmitDefaultValue = false)]
		internal string response { get; set; }
	}
}
