using System.ServiceModel;
namespace KactusDiscovery
{
    /// <summary>
    /// Creates the channel to the application server's WCF service of contract T, at
    /// net.tcp://{host}:{port}/{name of T}: host is the server's host name and port its
    /// TCP port. The binding is net.tcp without security, which gives the session the contract
    /// requires.
    /// </summary>
    public class ServiceWrapper<T>
    {
        private T channel;

        public ServiceWrapper(string host, string port)
        {
            EndpointAddress address = new EndpointAddress("net.tcp://" + host + ":" + port + "/" + typeof(T).Name);
            ChannelFactory<T> factory = new ChannelFactory<T>(new NetTcpBinding(SecurityMode.None), address);
            this.channel = factory.CreateChannel();
        }

        public T Channel
        {
            get { return this.channel; }
        }
    }
}
