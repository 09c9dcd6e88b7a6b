// Stand-in for the application server: hosts the service IKEdPcaevWCF on this machine so that
// KEdPcaev has a server to call. It is not the real server.
using System;
using System.ServiceModel;
using KEdPcaevBD.ServiceReference;
namespace AppServer
{
    public class Program
    {
        /// <summary>
        /// Opens the host of the service at net.tcp://localhost:{puerto}/IKEdPcaevWCF, over net.tcp
        /// without security, as ServiceWrapper connects to it.
        /// </summary>
        public static ServiceHost AbrirHost(int puerto)
        {
            ServiceHost host = new ServiceHost(typeof(Servicio));
            host.AddServiceEndpoint(typeof(IKEdPcaevWCF), new NetTcpBinding(SecurityMode.None), "net.tcp://localhost:" + puerto + "/IKEdPcaevWCF");
            host.Open();
            return host;
        }

        /// <summary>
        /// Listens on the port of the first argument until Enter or the end of standard input.
        /// </summary>
        public static void Main(string[] args)
        {
            ServiceHost host = AbrirHost(int.Parse(args[0]));
            Console.WriteLine("AppServer escuchando en net.tcp://localhost:" + args[0] + "/IKEdPcaevWCF");
            Console.ReadLine();
            host.Close();
        }
    }
}
