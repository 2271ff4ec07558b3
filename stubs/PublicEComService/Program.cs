// Stands in for the supplier's e-commerce SOAP service (PublicEComService) that 009's
// PublicEComServicePortTypeClient and PlaceOrder call: a small local SOAP 1.1 server that
// stores each order it is sent, gives it a confirmation number, and answers
// getOrderStatus[List], getOrderMsg[List] and setOrderMsgState from what it stored.
// Start: mono PublicEComServiceStandIn.exe [port]   (listens on http://localhost:port/ecom/PublicEComService/)
using System;
using System.Threading;

namespace PublicEComServiceStandIn
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 8731;
            var server = new EComServer(port);
            server.Start();
            Console.WriteLine("PublicEComService stand-in listening on " + server.Address);
            Console.Out.Flush();
            new ManualResetEvent(false).WaitOne();
        }
    }
}
