/*
 * Extension helpers for WCF clients. They build a channel factory from a named config endpoint or
 * an explicit binding and address, create a channel with an operation timeout, and follow proxy
 * wrappers down to the innermost target.
 */
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Configuration;

namespace Syrinex.Direct.Branch {
  public static class AdapterExtensions {
    public static ChannelFactory<T> CreateChannel<T>(this ChannelEndpointElementCollection col,
        string configName, Binding binding, EndpointAddress remoteAddress) {
      // A null collection, or no endpoint whose Name matches, falls back to the explicit binding
      // and address.
      if (col != null &&
        col.OfType<ChannelEndpointElement>()
            .FirstOrDefault(end => end.Name == configName) != null) {
        return new ChannelFactory<T>(configName);
      } else {
        return new ChannelFactory<T>(binding, remoteAddress);
      }
    }
    public static T Unwrap<T>(this IProxy<T> proxy) {
      var target = proxy.Target;
      // Stops at the first Target that is not itself an IProxy<T>; a null Target also stops the
      // loop and is returned.
      while (true) {
        var nextProxy = target as IProxy<T>;
        if (nextProxy == null)
          break;
        target = nextProxy.Target;
      }
      return target;
    }
    public static TChannel CreateChannel<TChannel>(this ChannelFactory<TChannel> factory, System.TimeSpan operationTimeout) {
      var channel = factory.CreateChannel();
      var client = channel as IClientChannel;
      // Only WCF client channels have OperationTimeout; any other channel is returned unchanged.
      if (client != null)
        client.OperationTimeout = operationTimeout;
      return channel;
    } 
  }
}
