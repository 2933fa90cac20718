#pragma warning disable 1591

namespace JalriRen.WCF {
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    internal sealed class SelviViaSoapClient : System.ServiceModel.ClientBase<SelviViaSoap>, SelviViaSoap {

        public SelviViaSoapClient() {
        }

        public SelviViaSoapClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }

        public SelviViaSoapClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }

        public SelviViaSoapClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }

        public SelviViaSoapClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        accountResponse SelviViaSoap.account(accountRequest request) {
            return base.Channel.account(request);
        }

        public AccountResult GetAccount(Auth auth) {
            accountRequest inValue = new accountRequest();
            inValue.auth = auth;
            return ((SelviViaSoap)(this)).account(inValue).@object;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        appAnalyticsResponse SelviViaSoap.appAnalytics(appAnalyticsRequest request) {
            return base.Channel.appAnalytics(request);
        }

        public AppAnalyticsResult SendAppAnalytics(Auth auth, string productGuid, SessionData sessionData) {
            appAnalyticsRequest inValue = new appAnalyticsRequest();
            inValue.auth = auth;
            inValue.productGuid = productGuid;
            inValue.sessionData = sessionData;
            return ((SelviViaSoap)(this)).appAnalytics(inValue).@object;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        authenticateResponse SelviViaSoap.authenticate(authenticateRequest request) {
            return base.Channel.authenticate(request);
        }

        public AuthenticateResult RequestAuthentication(string value, string hwid, string key, string pcName, string version, string request, string os) {
            authenticateRequest inValue = new authenticateRequest();
            inValue.value = value;
            inValue.hwid = hwid;
            inValue.key = key;
            inValue.pcName = pcName;
            inValue.version = version;
            inValue.request = request;
            inValue.os = os;
            return ((SelviViaSoap)(this)).authenticate(inValue).@object;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        authorizeResponse SelviViaSoap.authorize(authorizeRequest request) {
            return base.Channel.authorize(request);
        }

        public AuthoriseResult RequestAuthorization(Auth auth, string pcName) {
            authorizeRequest inValue = new authorizeRequest();
            inValue.@object = auth;
            inValue.pcName = pcName;
            return ((SelviViaSoap)(this)).authorize(inValue).@object;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        deviceDataResponse SelviViaSoap.deviceData(deviceDataRequest request) {
            return base.Channel.deviceData(request);
        }

        public DeviceDataResult SendDeviceData(Auth auth, DeviceData deviceData) {
            deviceDataRequest inValue = new deviceDataRequest();
            inValue.auth = auth;
            inValue.deviceData = deviceData;
            return ((SelviViaSoap)(this)).deviceData(inValue).@object;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        errorResponse SelviViaSoap.error(errorRequest request) {
            return base.Channel.error(request);
        }

        public ErrorResult SendError(Auth auth, string productGuid, ErrorData errorData) {
            errorRequest inValue = new errorRequest();
            inValue.auth = auth;
            inValue.productGuid = productGuid;
            inValue.errorData = errorData;
            return ((SelviViaSoap)(this)).error(inValue).@object;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        keyResponse SelviViaSoap.key(keyRequest request) {
            return base.Channel.key(request);
        }

        public KeyResult GetKey() {
            keyRequest inValue = new keyRequest();
            return ((SelviViaSoap)(this)).key(inValue).@object;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        lastVersionResponse SelviViaSoap.lastVersion(lastVersionRequest request) {
            return base.Channel.lastVersion(request);
        }

        public LastVersionResult GetLastVersion(string productGuid, bool checkBeta, string os) {
            lastVersionRequest inValue = new lastVersionRequest();
            inValue.productGuid = productGuid;
            inValue.checkBeta = checkBeta;
            inValue.os = os;
            return ((SelviViaSoap)(this)).lastVersion(inValue).@object;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        launcherAnalyticsResponse SelviViaSoap.launcherAnalytics(launcherAnalyticsRequest request) {
            return base.Channel.launcherAnalytics(request);
        }

        public LauncherAnalyticsResult SendLauncherAnalytics(Auth auth, string productGuid, SessionData sessionData, string deviceHash) {
            launcherAnalyticsRequest inValue = new launcherAnalyticsRequest();
            inValue.auth = auth;
            inValue.productGuid = productGuid;
            inValue.sessionData = sessionData;
            inValue.deviceHash = deviceHash;
            return ((SelviViaSoap)(this)).launcherAnalytics(inValue).@object;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        licenseResponse SelviViaSoap.license(licenseRequest request) {
            return base.Channel.license(request);
        }

        public LicenseResult GetLicense(Auth auth, string trialHwid, string productGuid) {
            licenseRequest inValue = new licenseRequest();
            inValue.auth = auth;
            inValue.trialHwid = trialHwid;
            inValue.productGuid = productGuid;
            return ((SelviViaSoap)(this)).license(inValue).@object;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        productsResponse SelviViaSoap.products(productsRequest request) {
            return base.Channel.products(request);
        }

        public ProductsResult GetProducts(Auth auth, string trialHwid, bool checkBeta) {
            productsRequest inValue = new productsRequest();
            inValue.auth = auth;
            inValue.trialHwid = trialHwid;
            inValue.checkBeta = checkBeta;
            return ((SelviViaSoap)(this)).products(inValue).@object;
        }
    }
}
#pragma warning restore 1591
