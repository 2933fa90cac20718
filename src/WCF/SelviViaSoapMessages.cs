#pragma warning disable 0649 // response fields are set by the WCF serializer

namespace JalriRen.WCF {
    using System.CodeDom.Compiler;
    using System.ServiceModel;

    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [MessageContract(WrapperName="licenseRequest", WrapperNamespace="https://software-vendor.example", IsWrapped=true)]
    internal sealed class licenseRequest {
        [MessageBodyMember(Namespace="https://software-vendor.example", Order=0)]
        public Auth auth;

        [MessageBodyMember(Namespace="https://software-vendor.example", Order=1)]
        public string trialHwid;

        [MessageBodyMember(Namespace="https://software-vendor.example", Order=2)]
        public string productGuid;
    }

    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [MessageContract(WrapperName="licenseResponse", WrapperNamespace="https://software-vendor.example", IsWrapped=true)]
    internal sealed class licenseResponse {
        [MessageBodyMember(Namespace="https://software-vendor.example", Order=0)]
        public LicenseResult @object;
    }

    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [MessageContract(WrapperName="accountRequest", WrapperNamespace="https://software-vendor.example", IsWrapped=true)]
    internal sealed class accountRequest {
        [MessageBodyMember(Namespace="https://software-vendor.example", Order=0)]
        public Auth auth;
    }

    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [MessageContract(WrapperName="accountResponse", WrapperNamespace="https://software-vendor.example", IsWrapped=true)]
    internal sealed class accountResponse {
        [MessageBodyMember(Namespace="https://software-vendor.example", Order=0)]
        public AccountResult @object;
    }

    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [MessageContract(WrapperName="keyRequest", WrapperNamespace="https://software-vendor.example", IsWrapped=true)]
    internal sealed class keyRequest {
    }

    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [MessageContract(WrapperName="keyResponse", WrapperNamespace="https://software-vendor.example", IsWrapped=true)]
    internal sealed class keyResponse {
        [MessageBodyMember(Namespace="https://software-vendor.example", Order=0)]
        public KeyResult @object;
    }

    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [MessageContract(WrapperName="appAnalyticsRequest", WrapperNamespace="https://software-vendor.example", IsWrapped=true)]
    internal sealed class appAnalyticsRequest {
        [MessageBodyMember(Namespace="https://software-vendor.example", Order=0)]
        public Auth auth;

        [MessageBodyMember(Namespace="https://software-vendor.example", Order=1)]
        public string productGuid;

        [MessageBodyMember(Namespace="https://software-vendor.example", Order=2)]
        public SessionData sessionData;
    }

    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [MessageContract(WrapperName="appAnalyticsResponse", WrapperNamespace="https://software-vendor.example", IsWrapped=true)]
    internal sealed class appAnalyticsResponse {
        [MessageBodyMember(Namespace="https://software-vendor.example", Order=0)]
        public AppAnalyticsResult @object;
    }

    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [MessageContract(WrapperName="launcherAnalyticsRequest", WrapperNamespace="https://software-vendor.example", IsWrapped=true)]
    internal sealed class launcherAnalyticsRequest {
        [MessageBodyMember(Namespace="https://software-vendor.example", Order=0)]
        public Auth auth;

        [MessageBodyMember(Namespace="https://software-vendor.example", Order=1)]
        public string productGuid;

        [MessageBodyMember(Namespace="https://software-vendor.example", Order=2)]
        public SessionData sessionData;

        [MessageBodyMember(Namespace="https://software-vendor.example", Order=3)]
        public string deviceHash;
    }

    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [MessageContract(WrapperName="launcherAnalyticsResponse", WrapperNamespace="https://software-vendor.example", IsWrapped=true)]
    internal sealed class launcherAnalyticsResponse {
        [MessageBodyMember(Namespace="https://software-vendor.example", Order=0)]
        public LauncherAnalyticsResult @object;
    }

    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [MessageContract(WrapperName="deviceDataRequest", WrapperNamespace="https://software-vendor.example", IsWrapped=true)]
    internal sealed class deviceDataRequest {
        [MessageBodyMember(Namespace="https://software-vendor.example", Order=0)]
        public Auth auth;

        [MessageBodyMember(Namespace="https://software-vendor.example", Order=1)]
        public DeviceData deviceData;
    }

    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [MessageContract(WrapperName="deviceDataResponse", WrapperNamespace="https://software-vendor.example", IsWrapped=true)]
    internal sealed class deviceDataResponse {
        [MessageBodyMember(Namespace="https://software-vendor.example", Order=0)]
        public DeviceDataResult @object;
    }

    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [MessageContract(WrapperName="errorRequest", WrapperNamespace="https://software-vendor.example", IsWrapped=true)]
    internal sealed class errorRequest {
        [MessageBodyMember(Namespace="https://software-vendor.example", Order=0)]
        public Auth auth;

        [MessageBodyMember(Namespace="https://software-vendor.example", Order=1)]
        public string productGuid;

        [MessageBodyMember(Namespace="https://software-vendor.example", Order=2)]
        public ErrorData errorData;
    }

    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [MessageContract(WrapperName="errorResponse", WrapperNamespace="https://software-vendor.example", IsWrapped=true)]
    internal sealed class errorResponse {
        [MessageBodyMember(Namespace="https://software-vendor.example", Order=0)]
        public ErrorResult @object;
    }

    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [MessageContract(WrapperName="productsRequest", WrapperNamespace="https://software-vendor.example", IsWrapped=true)]
    internal sealed class productsRequest {
        [MessageBodyMember(Namespace="https://software-vendor.example", Order=0)]
        public Auth auth;

        [MessageBodyMember(Namespace="https://software-vendor.example", Order=1)]
        public string trialHwid;

        [MessageBodyMember(Namespace="https://software-vendor.example", Order=2)]
        public bool checkBeta;
    }

    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [MessageContract(WrapperName="productsResponse", WrapperNamespace="https://software-vendor.example", IsWrapped=true)]
    internal sealed class productsResponse {
        [MessageBodyMember(Namespace="https://software-vendor.example", Order=0)]
        public ProductsResult @object;
    }

    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [MessageContract(WrapperName="lastVersionRequest", WrapperNamespace="https://software-vendor.example", IsWrapped=true)]
    internal sealed class lastVersionRequest {
        [MessageBodyMember(Namespace="https://software-vendor.example", Order=0)]
        public string productGuid;

        [MessageBodyMember(Namespace="https://software-vendor.example", Order=1)]
        public bool checkBeta;

        [MessageBodyMember(Namespace="https://software-vendor.example", Order=2)]
        public string os;
    }

    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [MessageContract(WrapperName="lastVersionResponse", WrapperNamespace="https://software-vendor.example", IsWrapped=true)]
    internal sealed class lastVersionResponse {
        [MessageBodyMember(Namespace="https://software-vendor.example", Order=0)]
        public LastVersionResult @object;
    }

    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [MessageContract(WrapperName="authenticateRequest", WrapperNamespace="https://software-vendor.example", IsWrapped=true)]
    internal sealed class authenticateRequest {
        [MessageBodyMember(Namespace="https://software-vendor.example", Order=0)]
        public string value;

        [MessageBodyMember(Namespace="https://software-vendor.example", Order=1)]
        public string hwid;

        [MessageBodyMember(Namespace="https://software-vendor.example", Order=2)]
        public string key;

        [MessageBodyMember(Namespace="https://software-vendor.example", Order=3)]
        public string pcName;

        [MessageBodyMember(Namespace="https://software-vendor.example", Order=4)]
        public string version;

        [MessageBodyMember(Namespace="https://software-vendor.example", Order=5)]
        public string request;

        [MessageBodyMember(Namespace="https://software-vendor.example", Order=6)]
        public string os;
    }

    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [MessageContract(WrapperName="authenticateResponse", WrapperNamespace="https://software-vendor.example", IsWrapped=true)]
    internal sealed class authenticateResponse {
        [MessageBodyMember(Namespace="https://software-vendor.example", Order=0)]
        public AuthenticateResult @object;
    }

    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [MessageContract(WrapperName="authorizeRequest", WrapperNamespace="https://software-vendor.example", IsWrapped=true)]
    internal sealed class authorizeRequest {
        [MessageBodyMember(Namespace="https://software-vendor.example", Order=0)]
        public Auth @object;

        [MessageBodyMember(Namespace="https://software-vendor.example", Order=1)]
        public string pcName;
    }

    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [MessageContract(WrapperName="authorizeResponse", WrapperNamespace="https://software-vendor.example", IsWrapped=true)]
    internal sealed class authorizeResponse {
        [MessageBodyMember(Namespace="https://software-vendor.example", Order=0)]
        public AuthoriseResult @object;
    }
}
