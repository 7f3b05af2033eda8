// Stand-in for the game server: no game, only the replies that let the client's code run (see README).
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Xml;
using Mango.Net.RPC;

namespace GameServer
{
    /// <summary>
    /// Listens on 127.0.0.1 at the port of settings.xml's serverIpAndPort (a Server) and runs each line of its standard
    /// input as a console command (Server.Command). Usage: GameServer [settings.xml] [entity_defs folder] (defaults
    /// beside the executable).
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            string dir = AppContext.BaseDirectory;
            string settings = args.Length > 0 ? args[0] : Path.Combine(dir, "settings.xml");
            string defs = args.Length > 1 ? args[1] : Path.Combine(dir, "entity_defs");
            var doc = new XmlDocument();
            doc.Load(settings);
            string address = doc.DocumentElement["serverIpAndPort"].InnerText.Trim();
            int port = int.Parse(address.Substring(address.LastIndexOf(':') + 1));
            var server = Start(defs, port);
            Console.WriteLine("game server stand-in on 127.0.0.1:" + server.Port);
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                string printed = server.Command(line);
                if (printed.Length > 0)
                {
                    Console.WriteLine(printed);
                }
            }
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }

        /// <summary>
        /// Reads the entity definitions of the folder (file name without extension → text) into DefParser.
        /// </summary>
        public static void LoadDefs(string folder)
        {
            var texts = new Dictionary<string, string>();
            foreach (string file in Directory.GetFiles(folder, "*.xml"))
            {
                texts[Path.GetFileNameWithoutExtension(file)] = File.ReadAllText(file);
            }
            DefParser.Instance.InitFromTexts(texts);
        }

        /// <summary>
        /// Loads the definitions and starts a server on 127.0.0.1:port (0: any free port).
        /// </summary>
        public static Server Start(string defsFolder, int port)
        {
            LoadDefs(defsFolder);
            return new Server(port);
        }
    }
}
