namespace com.eldato.www {
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.9149")]
    public delegate void UpdateMobileNoandEmailIdCompletedEventHandler(object sender, UpdateMobileNoandEmailIdCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.9149")]
    public delegate void UpdateEmailIdandMobileNoForMultipleCompanyCompletedEventHandler(object sender, UpdateEmailIdandMobileNoForMultipleCompanyCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.9149")]
    public delegate void UpdateMobileNoCompletedEventHandler(object sender, UpdateMobileNoCompletedEventArgs e);
}
