using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace JalriRen.WCF
{
	[GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
	[DataContract(Name = "LauncherAnalyticsResult", Namespace = "https://launcher-service.example")]
	[Serializable]
	internal sealed class LauncherAnalyticsResult : IExtensibleDataObject, INotifyPropertyChanged
	{
		[NonSerialized]
		private ExtensionDataObject extensionDataField;

		[OptionalField]
		private bool sendDeviceDataField;

		[OptionalField]
		private ErrorMessage errorMessageField;

		[OptionalField]
		private string responseField;

		[Browsable(false)]
		public ExtensionDataObject ExtensionData
		{
			get
			{
				return extensionDataField;
			}
			set
			{
				extensionDataField = value;
			}
		}

		[DataMember]
		internal bool sendDeviceData
		{
			get
			{
				return sendDeviceDataField;
			}
			set
			{
				if (!sendDeviceDataField.Equals(value))
				{
					sendDeviceDataField = value;
					RaisePropertyChanged(StringResolver.Lookup(10293));
				}
			}
		}

		[DataMember(EmitDefaultValue = false, Order = 1)]
		internal ErrorMessage errorMessage
		{
			get
			{
				return errorMessageField;
			}
			set
			{
				if (!object.ReferenceEquals(errorMessageField, value))
				{
					errorMessageField = value;
					RaisePropertyChanged(StringResolver.Lookup(10276));
				}
			}
		}

		[DataMember(EmitDefaultValue = false, Order = 2)]
		internal string response
		{
			get
			{
				return responseField;
			}
			set
			{
				if (!object.ReferenceEquals(responseField, value))
				{
					responseField = value;
					RaisePropertyChanged(StringResolver.Lookup(10321));
				}
			}
		}

		public event PropertyChangedEventHandler PropertyChanged;

		protected void RaisePropertyChanged(string propertyName)
		{
			PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
			if (propertyChanged != null)
			{
				propertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}

	[GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
	[DataContract(Name = "LicenseResult", Namespace = "https://launcher-service.example")]
	[Serializable]
	internal sealed class LicenseResult : IExtensibleDataObject, INotifyPropertyChanged
	{
		[NonSerialized]
		private ExtensionDataObject extensionDataField;

		private int userIdField;

		[OptionalField]
		private string licenseField;

		[OptionalField]
		private string keyField;

		[OptionalField]
		private ErrorMessage errorMessageField;

		[OptionalField]
		private string responseField;

		[Browsable(false)]
		public ExtensionDataObject ExtensionData
		{
			get
			{
				return extensionDataField;
			}
			set
			{
				extensionDataField = value;
			}
		}

		[DataMember(IsRequired = true)]
		internal int userId
		{
			get
			{
				return userIdField;
			}
			set
			{
				if (!userIdField.Equals(value))
				{
					userIdField = value;
					RaisePropertyChanged(StringResolver.Lookup(10314));
				}
			}
		}

		[DataMember(EmitDefaultValue = false, Order = 1)]
		internal string license
		{
			get
			{
				return licenseField;
			}
			set
			{
				if (!object.ReferenceEquals(licenseField, value))
				{
					licenseField = value;
					RaisePropertyChanged(StringResolver.Lookup(10305));
				}
			}
		}

		[DataMember(EmitDefaultValue = false, Order = 2)]
		internal string key
		{
			get
			{
				return keyField;
			}
			set
			{
				if (!object.ReferenceEquals(keyField, value))
				{
					keyField = value;
					RaisePropertyChanged(StringResolver.Lookup(10361));
				}
			}
		}

		[DataMember(EmitDefaultValue = false, Order = 3)]
		internal ErrorMessage errorMessage
		{
			get
			{
				return errorMessageField;
			}
			set
			{
				if (!object.ReferenceEquals(errorMessageField, value))
				{
					errorMessageField = value;
					RaisePropertyChanged(StringResolver.Lookup(10365));
				}
			}
		}

		[DataMember(EmitDefaultValue = false, Order = 4)]
		internal string response
		{
			get
			{
				return responseField;
			}
			set
			{
				if (!object.ReferenceEquals(responseField, value))
				{
					responseField = value;
					RaisePropertyChanged(StringResolver.Lookup(10346));
				}
			}
		}

		public event PropertyChangedEventHandler PropertyChanged;

		protected void RaisePropertyChanged(string propertyName)
		{
			PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
			if (propertyChanged != null)
			{
				propertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}

	[GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
	[DataContract(Name = "ProductsResult", Namespace = "https://launcher-service.example")]
	[Serializable]
	internal sealed class ProductsResult : IExtensibleDataObject, INotifyPropertyChanged
	{
		[NonSerialized]
		private ExtensionDataObject extensionDataField;

		[OptionalField]
		private ErrorMessage errorMessageField;

		[OptionalField]
		private ProductCollection productsField;

		[OptionalField]
		private string responseField;

		[Browsable(false)]
		public ExtensionDataObject ExtensionData
		{
			get
			{
				return extensionDataField;
			}
			set
			{
				extensionDataField = value;
			}
		}

		[DataMember(EmitDefaultValue = false)]
		internal ErrorMessage errorMessage
		{
			get
			{
				return errorMessageField;
			}
			set
			{
				if (!object.ReferenceEquals(errorMessageField, value))
				{
					errorMessageField = value;
					RaisePropertyChanged(StringResolver.Lookup(10339));
				}
			}
		}

		[DataMember(EmitDefaultValue = false)]
		internal ProductCollection products
		{
			get
			{
				return productsField;
			}
			set
			{
				if (!object.ReferenceEquals(productsField, value))
				{
					productsField = value;
					RaisePropertyChanged(StringResolver.Lookup(10640));
				}
			}
		}

		[DataMember(EmitDefaultValue = false)]
		internal string response
		{
			get
			{
				return responseField;
			}
			set
			{
				if (!object.ReferenceEquals(responseField, value))
				{
					responseField = value;
					RaisePropertyChanged(StringResolver.Lookup(10633));
				}
			}
		}

		public event PropertyChangedEventHandler PropertyChanged;

		protected void RaisePropertyChanged(string propertyName)
		{
			PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
			if (propertyChanged != null)
			{
				propertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}

	[GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
	[CollectionDataContract(Name = "ProductCollection", Namespace = "https://launcher-service.example", ItemName = "product")]
	[Serializable]
	internal sealed class ProductCollection : List<Product>
	{
	}
}
