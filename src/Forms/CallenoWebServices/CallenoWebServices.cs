namespace Calleno.OpenCNC.Forms.CallenoWebServices
{
    using System.CodeDom.Compiler;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;

    /// <remarks/>
    [GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
    public delegate void get_ControllerConnectionStatusCompletedEventHandler(object sender, get_ControllerConnectionStatusCompletedEventArgs e);

    /// <remarks/>
    [GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
    public delegate void getStationListCompletedEventHandler(object sender, getStationListCompletedEventArgs e);

    /// <remarks/>
    [GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
    public delegate void getCncStateCompletedEventHandler(object sender, getCncStateCompletedEventArgs e);

    /// <remarks/>
    [GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
    public delegate void getPartCncStateCompletedEventHandler(object sender, getPartCncStateCompletedEventArgs e);

    /// <remarks/>
    [GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
    public delegate void get_ControllerCounterCompletedEventHandler(object sender, get_ControllerCounterCompletedEventArgs e);

    /// <remarks/>
    [GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
    public delegate void get_ControllerABitsCompletedEventHandler(object sender, get_ControllerABitsCompletedEventArgs e);

    /// <remarks/>
    [GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
    public delegate void get_ControllerCBitsCompletedEventHandler(object sender, get_ControllerCBitsCompletedEventArgs e);

    /// <remarks/>
    [GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
    public delegate void getRequestListCompletedEventHandler(object sender, getRequestListCompletedEventArgs e);
}
