using System.ServiceModel;
namespace KactusDiscovery
{
    /// <summary>
    /// Creates the channel to the application server's WCF service of contract T, at
    /// net.tcp://{valueA}:{valueB}/{name of T}: valueA is the server's host name and valueB its
    /// TCP port. The binding is net.tcp without security, which gives the session the contract
    /// requires.
    /// </summary>
    public class ServiceWrapper<T>
    {
        private T channel;

        public ServiceWrapper(string valueA, string valueB)
        {
            EndpointAddress address = new EndpointAddress("net.tcp://" + valueA + ":" + valueB + "/" + typeof(T).Name);
            ChannelFactory<T> factory = new ChannelFactory<T>(new NetTcpBinding(SecurityMode.None), address);
            this.channel = factory.CreateChannel();
        }

        public T Channel
        {
            get { return this.channel; }
        }
    }
}
