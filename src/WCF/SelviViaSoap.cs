namespace JalriRen.WCF {
    using System.Diagnostics.CodeAnalysis;
    using System.ServiceModel;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="https://software-vendor.example", ConfigurationName="WCF.SelviViaSoap")]
    internal interface SelviViaSoap
    {
        
        // CODEGEN: Generating message contract since the wrapper name (licenseRequest) of message licenseRequest does not match the default value (license)
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        JalriRen.WCF.licenseResponse license(JalriRen.WCF.licenseRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (accountRequest) of message accountRequest does not match the default value (account)
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        JalriRen.WCF.accountResponse account(JalriRen.WCF.accountRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (keyRequest) of message keyRequest does not match the default value (key)
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        JalriRen.WCF.keyResponse key(JalriRen.WCF.keyRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (appAnalyticsRequest) of message appAnalyticsRequest does not match the default value (appAnalytics)
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        JalriRen.WCF.appAnalyticsResponse appAnalytics(JalriRen.WCF.appAnalyticsRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (launcherAnalyticsRequest) of message launcherAnalyticsRequest does not match the default value (launcherAnalytics)
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        JalriRen.WCF.launcherAnalyticsResponse launcherAnalytics(JalriRen.WCF.launcherAnalyticsRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (deviceDataRequest) of message deviceDataRequest does not match the default value (deviceData)
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        JalriRen.WCF.deviceDataResponse deviceData(JalriRen.WCF.deviceDataRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (errorRequest) of message errorRequest does not match the default value (error)
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        JalriRen.WCF.errorResponse error(JalriRen.WCF.errorRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (productsRequest) of message productsRequest does not match the default value (products)
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        JalriRen.WCF.productsResponse products(JalriRen.WCF.productsRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (lastVersionRequest) of message lastVersionRequest does not match the default value (lastVersion)
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        JalriRen.WCF.lastVersionResponse lastVersion(JalriRen.WCF.lastVersionRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (authenticateRequest) of message authenticateRequest does not match the default value (authenticate)
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        JalriRen.WCF.authenticateResponse authenticate(JalriRen.WCF.authenticateRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (authorizeRequest) of message authorizeRequest does not match the default value (authorize)
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        JalriRen.WCF.authorizeResponse authorize(JalriRen.WCF.authorizeRequest request);
    }
}
