using System;
using Syrinex.Direct.Utility;

namespace Syrinex.Direct.DepositGateway.Services.DuplicateDetection
{
    /// <summary>
    /// Sends requests at once and hands back each one to wait on for its response.
    /// </summary>
    public interface IRequestQueue<TRequest, TResponse, TKey>
    {
        bool IsRunning { get; }
        void Start();
        void Stop();
        Request<TRequest, TResponse, TKey> Enqueue(TRequest request);
    }

    public interface IRequest<TRequest, TResponse, TKey>
    {
        TRequest Value { get; }
        TKey Id { get; }
        TResponse Response { get; }
        TResponse WaitForResponse(TimeSpan timeout);
        void SetResponse(TResponse response);
    }

    /// <summary>
    /// A connection whose answers come later: Send a request, then Get gives the next response
    /// ready (null while none is).
    /// </summary>
    public interface IDelayedResponder<TRequest, TResponse>
    {
        void Send(TRequest request);
        TResponse Get();
    }

    public interface IRotation<T>
    {
        int Size { get; }
        T Next();
    }

    public interface IEnterpriseDuplicateService
    {
        EnterpriseDuplicateResults IsDuplicate(CaptureItemBase item);
    }
}
