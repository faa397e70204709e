using System;
using System.ServiceModel;

namespace Syrinex.Direct.CaptureServer.Contract
{
    /// <summary>
    /// The whole contract a branch capture client calls, the HTTP-only operation included, as the
    /// capture server hosts it on one endpoint.
    /// </summary>
    [ServiceContract(Namespace = "http://schemas.solnero.com/direct/captureengine/05/2012")]
    [XmlSerializerFormat]
    public interface IBranchCaptureService : ICaptureEngineService, ICaptureEngineServiceHttpOnly
    {
    }

    /// <summary>
    /// The client side of <see cref="IBranchCaptureService"/>: a channel or proxy that is disposed after use.
    /// </summary>
    [ServiceContract(Namespace = "http://schemas.solnero.com/direct/captureengine/05/2012")]
    [XmlSerializerFormat]
    public interface IBranchCaptureServiceClient : IBranchCaptureService, IDisposable
    {
    }

    /// <summary>
    /// The client side of <see cref="ICaptureEngineService"/>.
    /// </summary>
    [ServiceContract(Namespace = "http://schemas.solnero.com/direct/captureengine/05/2012")]
    [XmlSerializerFormat]
    public interface ICaptureEngineServiceClient : ICaptureEngineService, IDisposable
    {
    }

    /// <summary>
    /// The client side of <see cref="ICaptureEngineServiceHttpOnly"/>.
    /// </summary>
    [ServiceContract(Namespace = "http://schemas.solnero.com/direct/captureengine/05/2012")]
    [XmlSerializerFormat]
    public interface ICaptureEngineServiceHttpOnlyClient : ICaptureEngineServiceHttpOnly, IDisposable
    {
    }
}
