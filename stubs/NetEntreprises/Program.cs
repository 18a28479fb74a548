// Stand-in for the DSN web services: starts Serveur until the process is stopped.
// Usage: NetEntreprises <port> <account file> <fiches file>
using System;
using System.Threading;

namespace NetEntreprises
{
    class Program
    {
        static void Main(string[] args)
        {
            using (var serveur = new Serveur(int.Parse(args[0]), args[1], args[2]))
            {
                Console.WriteLine("DSN web services stand-in on " + serveur.Adresse);
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
